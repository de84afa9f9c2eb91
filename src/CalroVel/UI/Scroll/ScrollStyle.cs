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
