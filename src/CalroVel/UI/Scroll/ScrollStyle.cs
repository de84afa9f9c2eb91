using System.Drawing;

namespace CalroVel.UI.Scroll
{
	/// <summary>
	/// Colour set for a custom scroll bar; every field is a public Color the painting code reads
	/// directly.
	/// </summary>
	public class ScrollStyle
	{
		public Color ScrollBorderColor;

		public Color ScrollBackColorBegin;

		public Color ScrollBackColorEnd;

		public Color ScrollerBorderColor;

		public Color ScrollerBackColorBegin;

		public Color ScrollerBackColorEnd;

		public Color ScrollerHanderColorBegin;

		public Color ScrollerHanderColorMiddle;

		public Color ScrollerHanderColorEnd;

		public Color ScrollHeaderBorderColor;

		public Color ScrollHeaderLightColorBegin;

		public Color ScrollHeaderLightColorEnd;

		public Color ScrollHeaderArrowColor;

		/// <summary>
		/// Pen widths of the track line and of the thumb; the thumb width is also the fixed thumb
		/// length when IsAutoSize is off.
		/// </summary>
		public int TrackerSize = 2;

		public int ScrollerSize = 10;

		/// <summary>
		/// On: the thumb length follows the visible share of the content.
		/// </summary>
		public bool IsAutoSize = true;

		/// <summary>
		/// On: a scroll step is one thumb length; off: Step percent of the track.
		/// </summary>
		public bool IsPageStep;

		public int Step = 10;

		private ScrollStyle horizontalScrollStyle;
		private ScrollStyle verticalScrollStyle;

		/// <summary>
		/// The style of the horizontal bar; the style itself unless one is set.
		/// </summary>
		public ScrollStyle HorizontalScrollStyle
		{
			get { return horizontalScrollStyle ?? this; }
			set { horizontalScrollStyle = value; }
		}

		public ScrollStyle VerticalScrollStyle
		{
			get { return verticalScrollStyle ?? this; }
			set { verticalScrollStyle = value; }
		}

		/// <summary>
		/// The default styles of a horizontal and of a vertical bar.
		/// </summary>
		public static ScrollStyle Hoz
		{
			get { return new ScrollStyle(); }
		}

		public static ScrollStyle Vert
		{
			get { return new ScrollStyle(); }
		}

		/// <summary>
		/// One style for a control with both bars: the left side styles the horizontal bar, the
		/// right side the vertical one.
		/// </summary>
		public static ScrollStyle operator |(ScrollStyle horizontal, ScrollStyle vertical)
		{
			ScrollStyle style = new ScrollStyle();
			style.HorizontalScrollStyle = horizontal;
			style.VerticalScrollStyle = vertical;
			return style;
		}

		/// <summary>
		/// A shallow copy is enough because Color is a value type, so editing the clone never
		/// changes the original.
		/// </summary>
		public ScrollStyle Clone()
		{
			return (ScrollStyle)this.MemberwiseClone();
		}

		/// <summary>
		/// Most defaults follow the Windows system colours, so the unstyled bar matches the current
		/// theme; only the three Hander colours and the arrow colour are fixed.
		/// </summary>
		public ScrollStyle()
		{
			this.ScrollBorderColor = SystemColors.Control;
			this.ScrollBackColorBegin = SystemColors.Control;
			this.ScrollBackColorEnd = SystemColors.Control;
			this.ScrollerBorderColor = SystemColors.InactiveBorder;
			this.ScrollerBackColorBegin = SystemColors.Control;
			this.ScrollerBackColorEnd = SystemColors.Control;
			this.ScrollerHanderColorBegin = Color.Gray;
			this.ScrollerHanderColorMiddle = SystemColors.InactiveBorder;
			this.ScrollerHanderColorEnd = Color.Gray;
			this.ScrollHeaderBorderColor = SystemColors.ControlDark;
			this.ScrollHeaderLightColorBegin = SystemColors.Control;
			this.ScrollHeaderLightColorEnd = SystemColors.Control;
			this.ScrollHeaderArrowColor = Color.White;
		}
	}
}
