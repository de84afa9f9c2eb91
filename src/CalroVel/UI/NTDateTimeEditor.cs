using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.UI
{
    /// <summary>
    /// 日期编辑框：带下拉按钮图片，记录下拉是否打开
    /// </summary>
    public class NTDateTimeEditor : DateTimePicker
    {
        /// <summary>
        /// 下拉按钮图片
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// True from OnDropDown to OnCloseUp. It is set before the base call, so event handlers
        /// already see the new state.
        /// </summary>
        public bool DroppedDown { get; private set; }

        private int droppedWidth;

        /// <summary>
        /// 下拉时的宽度，没有设置时为编辑框自己的宽度
        /// </summary>
        public int DroppedWidth
        {
            // Zero or negative means unset.
            get { return droppedWidth > 0 ? droppedWidth : Width; }
            set { droppedWidth = value; }
        }

        protected override void OnDropDown(EventArgs eventargs)
        {
            DroppedDown = true;
            base.OnDropDown(eventargs);
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            DroppedDown = false;
            base.OnCloseUp(eventargs);
        }
    }
}
