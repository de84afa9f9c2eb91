using System.Collections.Generic;

namespace GraphicsLib
{
	/// <summary>
	/// The X-axis coordinate kind used when laying out a chart: its date levels (year, month, week,
	/// day, minute), each with the marks the date strip draws. MIN, DAY and MINS are the kinds.
	/// </summary>
	public class coordType
	{
		public static readonly coordType MIN = new coordType("minute");
		public static readonly coordType DAY = new coordType("day");
		public static readonly coordType MINS = new coordType("minute");

		/// <summary>
		/// One level of marks; next() walks them in order.
		/// </summary>
		public class dateLevel
		{
			public readonly string kind;
			private readonly List<int[]> marks = new List<int[]>();
			private readonly List<object> mementos = new List<object>();
			private int cursor = -1;
			public int index;
			public int width;
			public int value;
			public int absIndex;
			public object memento = "";

			public dateLevel(string kind)
			{
				this.kind = kind;
			}

			/// <summary>A mark at bar index spanning width bars, with its value and label.</summary>
			public void Add(int index, int width, int value, object memento)
			{
				marks.Add(new[] { index, width, value });
				mementos.Add(memento);
			}

			public void reset()
			{
				cursor = -1;
			}

			public bool next()
			{
				if (++cursor >= marks.Count)
					return false;
				index = absIndex = marks[cursor][0];
				width = marks[cursor][1];
				value = marks[cursor][2];
				memento = mementos[cursor];
				return true;
			}
		}

		private readonly List<dateLevel> levels = new List<dateLevel>();
		private dateLevel current;
		private int direction = 1;
		public int index;

		public coordType(params string[] kinds)
		{
			foreach (string kind in kinds)
				levels.Add(new dateLevel(kind));
		}

		public int levelCount
		{
			get { return levels.Count; }
		}

		/// <summary>Levels are taken top to bottom (1) or bottom to top (-1).</summary>
		public void stackDirection(int direction)
		{
			this.direction = direction;
		}

		public dateLevel get_level(int j)
		{
			current = levels[direction < 0 ? levels.Count - 1 - j : j];
			return current;
		}

		public bool isMinuteLevel { get { return current != null && current.kind == "minute"; } }
		public bool isDayLevel { get { return current != null && current.kind == "day"; } }
		public bool isWeekLevel { get { return current != null && current.kind == "week"; } }
		public bool isMonthLevel { get { return current != null && current.kind == "month"; } }
		public bool isYearLevel { get { return current != null && current.kind == "year"; } }
	}

	/// <summary>
	/// The coordinate kinds of the date strip: d1 for daily bars (year, month), m1 for minute bars
	/// (day, minute).
	/// </summary>
	public static class CoordTypeList
	{
		public static readonly coordType d1 = new coordType("year", "month");
		public static readonly coordType m1 = new coordType("day", "minute");
	}
}
