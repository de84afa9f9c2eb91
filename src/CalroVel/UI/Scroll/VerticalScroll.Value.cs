using System;

namespace CalroVel.UI.Scroll
{
    public partial class VerticalScroll
    {
        /// <summary>
        /// Content height, as the owner sets it.
        /// </summary>
        public int m_ContentSize;

        /// <summary>
        /// 滚动条的宽度
        /// </summary>
        public int m_ScrollWidth
        {
            get { return Width; }
        }

        private int value;
        private ScrollStyle scrollStyle;

        public event EventHandler ValueChanged;

        /// <summary>
        /// 内容的滚动位置（像素）
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                if (ValueChanged != null)
                {
                    ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The style of a control with both bars; this bar takes its vertical part.
        /// </summary>
        public ScrollStyle ScrollStyle
        {
            get { return scrollStyle; }
            set
            {
                scrollStyle = value;
                Style = value.VerticalScrollStyle;
            }
        }
    }
}
