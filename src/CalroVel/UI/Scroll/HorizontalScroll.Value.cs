using System;

namespace CalroVel.UI.Scroll
{
    public partial class HorizontalScroll
    {
        /// <summary>
        /// Content and container widths and the widths including fixed columns, as the owner sets
        /// them.
        /// </summary>
        public int m_ContentSize;
        public int m_ContainerSize;
        public int m_VirtualContentSize;
        public int m_VirtualContainerSize;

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
        /// The style of a control with both bars; this bar takes its horizontal part.
        /// </summary>
        public ScrollStyle ScrollStyle
        {
            get { return scrollStyle; }
            set
            {
                scrollStyle = value;
                Style = value.HorizontalScrollStyle;
            }
        }

        /// <summary>
        /// The inverse of InitSize: the thumb's place on the track as a content position.
        /// </summary>
        private int LocationToValue()
        {
            int travel = this.Width - this.middleWidth - arrowWidth * 2;
            if (travel <= 0 || m_ContentSize <= m_ContainerSize)
            {
                return 0;
            }
            // The end of the travel shows the last of the content in the visible container.
            return (int)((decimal)contentLocation * (m_ContentSize - m_ContainerSize) / travel);
        }
    }
}
