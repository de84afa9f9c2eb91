using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CalroVel.UI.Scroll;

namespace CalroVel.UI.Scroll
{
    /// <summary>
    /// 水平滚动控件
    /// </summary>
    public partial class HorizontalScroll : Control
    {
        public object objLock ;
        private int middleWidth;
        private int arrowWidth;
        private int trackWidth;
        private bool isMouseDown;
        private int contentLocation;
        private Direction lastDirection;
        public ScrolledEventHandle ScrolledEvent;
        private ScrollStyle _ScrollStyle;
        private System.ComponentModel.IContainer components;
        private Timer timerOverScroll;
        private Timer timerMouseHoldDown;
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Advanced)
        ]
        public ScrollStyle Style
        {
            get { return _ScrollStyle; }
            set { _ScrollStyle = value; }
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerOverScroll = new System.Windows.Forms.Timer(this.components);
            this.timerMouseHoldDown = new System.Windows.Forms.Timer(this.components);
            // 
            // timerOverScroll
            // 
            this.timerOverScroll.Tick += new System.EventHandler(this.timerOverScroll_Tick);
            // 
            // timerMouseHoldDown
            // 
            this.timerMouseHoldDown.Interval = 10;
            this.timerMouseHoldDown.Tick += new System.EventHandler(this.timerMouseHoldDown_Tick);

        }

        /// <summary>
        /// 初始化水平滚动条类的新实例
        /// </summary>
        public HorizontalScroll()
        {
            this.objLock = new object();
            base.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            base.UpdateStyles();

            this.InitializeComponent();
            middleWidth = arrowWidth = 20;
            this.MouseDown += new MouseEventHandler(HorizontalScroll_MouseDown);
            this.MouseUp += new MouseEventHandler(HorizontalScroll_MouseUp);
            this.MouseMove += new MouseEventHandler(HorizontalScroll_MouseMove);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitSize(int contentSize, int containerSize, int contentLocation)
        {
            lock (objLock)
            {

                // Content no larger than the container leaves nothing to scroll, so the bar is
                // hidden and no sizes are recomputed.
                if (contentSize - containerSize < 1)
                {
                    this.Visible = false;
                    return;
                }
                this.Visible = true;
                m_ContentSize = contentSize;
                m_ContainerSize = containerSize;

                trackWidth = this.Width - arrowWidth * 2;

                if (contentSize > this.Width)
                {
                    // Thumb width scales with the share of content that is visible, e.g. Width
                    // 300, content 600, track 260 gives (300/600)*260 = 130.
                    this.middleWidth = (int)(((decimal)this.Width / contentSize) * trackWidth);
                    // Content pixels per thumb pixel: with a container of 300, (600-300)/(300-130-40)
                    // = 300/130, about 2.31, so the thumb travel of 130 covers the 300 of hidden
                    // content.
                    decimal piece = (contentSize - containerSize) / (decimal)(this.Width - this.middleWidth - arrowWidth * 2);
                    this.contentLocation = (int)(contentLocation / piece);
                    if (this.contentLocation < 0 || contentSize <= this.Width)
                    {
                        this.contentLocation = 0;
                    }
                    // Clamp to the end of the thumb's travel so a content offset past the end
                    // cannot push the thumb over the right arrow.
                    this.contentLocation = this.contentLocation > (this.Width - this.middleWidth - arrowWidth * 2) ? this.Width - this.middleWidth - arrowWidth * 2 : this.contentLocation;
                }
                else
                {
                    // Content no wider than the control leaves the thumb at the start of the
                    // track.
                    this.contentLocation = 0;
                }
                
            }
            // Called outside the lock so the repaint request does not run while sizes are held
            // locked.
            Invalidate();
            

        }

        /// <summary>
        /// 向前滚动
        /// </summary>
        private void ScrollLeftStep(int current, int step)
        {
            if (this.timerMouseHoldDown.Enabled && this.Visible)
            {
                FireScrolled(Direction.LEFT);
            }
        }

        /// <summary>
        /// 向后滚动
        /// </summary>
        private void ScrollRightStep(int current, int step)
        {
            if (this.timerMouseHoldDown.Enabled && this.Visible)
            {
                FireScrolled(Direction.RIGHT);
            }
        }

        /// <summary>
        /// 绘图更新
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            lock (objLock)
            {
                // The thumb is drawn offset by one arrow width because contentLocation counts from
                // the start of the track, not from the control edge.
                Render.DrawScroller(pe.Graphics, this, middleWidth, contentLocation + arrowWidth, Direction.LEFT, this.Style);
                Render.DrawArrow(pe.Graphics, this, Direction.LEFT, this.Style);
                Render.DrawArrow(pe.Graphics, this, Direction.RIGHT, this.Style);
            }
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        private void HorizontalScroll_MouseDown(object sender, MouseEventArgs e)
        {
            //如果容器大小不够大则不显示滚动条
            if (this.Visible == false)
            {
                return;
            }
            if (e.X >= 0 && e.X <= arrowWidth)
            {
                this.isMouseDown = true;
                this.lastDirection = Direction.LEFT;
            }
            else if (e.X > (this.Width - arrowWidth) && e.X <= this.Width)
            {
                this.isMouseDown = true;
                this.lastDirection = Direction.RIGHT;
            }
            // Only a press on an arrow starts the hold timer; the track between them is dragged.
            this.timerMouseHoldDown.Enabled = this.isMouseDown;
        }

        /// <summary>
        /// 鼠标松开
        /// </summary>
        private void HorizontalScroll_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
            // Stopping the timer here is what ends hold-to-scroll, also when the bar was hidden
            // meanwhile; the tick only re-enables while isMouseDown is true.
            timerMouseHoldDown.Enabled = false;
            //如果容器大小不够大则不显示滚动条
            if (this.Visible == false)
            {
                return;
            }
            this.Invalidate(true);
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        private void HorizontalScroll_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging between the arrows keeps the thumb centred on the cursor.
            if (e.Button == MouseButtons.Left && !isMouseDown && e.X > arrowWidth && e.X < this.Width - arrowWidth)
            {
                contentLocation = Math.Max(0, Math.Min(e.X - arrowWidth - middleWidth / 2, this.Width - this.middleWidth - arrowWidth * 2));
                Invalidate();
                FireScrolled(Direction.LEFT);
            }
        }
        private void timerOverScroll_Tick(object sender, EventArgs e)
        {
            // Snaps back into range after Scroll has let contentLocation pass zero, moves the
            // content to that end, then stops itself.
            if (this.lastDirection == Direction.LEFT && contentLocation <= 0)
            {
                timerOverScroll.Enabled = false;
                this.contentLocation = 0;
                this.Invalidate(new Rectangle(0, 0, this.Width, this.Height));
                FireScrolled(Direction.LEFT);
                return;
            }
            // Same snap at the right end, using the thumb's maximum travel Width - middleWidth -
            // 2*arrowWidth.
            if (this.lastDirection == Direction.RIGHT && contentLocation >= (this.Width - this.middleWidth - arrowWidth * 2))
            {
                this.timerOverScroll.Enabled = false;
                this.contentLocation = this.Width - this.middleWidth - arrowWidth * 2;
                this.Invalidate(new Rectangle(0, 0, this.Width, this.Height));
                FireScrolled(Direction.RIGHT);
                return;
            }
        }
        private void timerMouseHoldDown_Tick(object sender, EventArgs e)
        {
            this.Scroll(this.lastDirection);
            if (isMouseDown)
            {
                timerMouseHoldDown.Enabled = true;
            }
        }

        /// <summary>
        /// 滚动
        /// </summary>
        public void Scroll(Direction direction)
        {
            // Step is a fifteenth of the width, e.g. 300 / 15 = 20 pixels per tick.
            int step = this.Width / 15;
            if (direction == Direction.LEFT)
            {
                this.contentLocation = contentLocation - step;

                // Past the start the step is kept but the scroll event is not raised here; the
                // overscroll timer pulls the thumb back to zero and raises it.
                if (contentLocation <= 0)
                {
                    timerOverScroll.Enabled = true;
                    return;
                }
            }
            else if (direction == Direction.RIGHT)
            {
                contentLocation += step;
                // At or past the right limit the event is skipped here too; the overscroll timer
                // clamps the position and raises it.
                if (contentLocation >= (this.Width - this.middleWidth - arrowWidth * 2))
                {
                    this.timerOverScroll.Enabled = true;
                    return;
                }
            }
            Invalidate();
            FireScrolled(direction);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes both timers, which are owned by the components container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing); 
        }

        private void FireScrolled(Direction direction)
        {
            // Listeners are optional; with none attached a scroll only repaints.
            Value = LocationToValue();
            if (ScrolledEvent != null)
            {
                ScrolledEvent(Value);
            }
        }
    }
}
