/*
 * Draws a vertical track with a thumb and turns thumb movement into a content offset reported
 * through ScrolledEvent. InitSize sets thumb size and position from content and container sizes.
 * MoveScroller is the one path that clamps the thumb, maps its pixel position back to a content
 * offset and raises the event. Presses drag the thumb or start a 50 ms timer that steps it, and
 * Scroll moves it by a page or a percentage of the track.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CalroVel.UI.Scroll
{
    public partial class VerticalScroll : Control
    {
        public object objLock = new object();

        private int scrollerSize;

        private int scrollStep = 1;

        /// <summary>
        /// Content extent from the last InitSize; while it is 0, MoveScroller reports the raw thumb
        /// pixel position instead of a scaled offset.
        /// </summary>
        private int contentLength;

        private bool isDragging;

        private int scrollerLocation;

        private Direction direction;

        public ScrolledEventHandle ScrolledEvent;

        private ScrollStyle style = new ScrollStyle();

        private Color scrollerColor = Color.FromArgb(100, 0, 122, 179);

        private Color startColor = Color.Red;

        private Color endColor = Color.Blue;

        private IContainer components;

        private Timer downTimer;

        private Timer upTimer;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollStyle Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
                ApplyStyle();
            }
        }

        private void ApplyStyle()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            if (style != null)
            {
                BackColor = (Color)style.ScrollBackColorBegin;
            }
            Invalidate();
        }

        public VerticalScroll()
        {
            InitializeComponent();
            ApplyStyle();
        }

        /// <summary>
        /// Maps content onto the track's Height proportionally. Example: content 600, container
        /// 300, Height 300 and offset 60 give a 150-pixel thumb at 30. A non-positive content size
        /// leaves all state unchanged.
        /// </summary>
        public void InitSize(int contentSize, int containerSize, int contentLocation)
        {
            if (!Style.IsAutoSize)
            {
                throw new ArgumentException("Current ScrollStyle is not auto size!");
            }
            lock (objLock)
            {
                if (contentSize <= 0)
                {
                    return;
                }
                contentLength = contentSize;
                int size = (int)Math.Round((double)containerSize / (double)contentSize * (double)Height);
                int location = (int)Math.Round((double)contentLocation / (double)contentSize * (double)Height);
                DoInitSize(size, location);
            }
        }

        private void DoInitSize(int size, int location)
        {
            scrollerSize = Math.Max(Math.Min(size, Height), 1);
            // These clamps keep the thumb at least 1 pixel long, no longer than the track, and
            // fully inside it.
            scrollerLocation = Math.Max(Math.Min(location, Height - scrollerSize), 0);
            // Step is a tenth of the thumb, at least 1 and at most 2 pixels per timer tick.
            scrollStep = Math.Max(Math.Min(scrollerSize / 10, 2), 1);
            Invalidate();
        }

        /// <summary>
        /// Repaints always but raises ScrolledEvent only when the position changed. The offset
        /// reverses InitSize's mapping: location 30 on a 300-pixel track with content 600 gives 60.
        /// </summary>
        private void MoveScroller(int from, int to)
        {
            // A Monitor lock may be re-entered by the same thread, so calls from the tick
            // handlers, which already hold it, do not block.
            lock (objLock)
            {
                int location = Math.Max(Math.Min(to, Height - GetScrollerSize()), 0);
                scrollerLocation = location;
                Invalidate();
                if (location != from && Height > 0)
                {
                    int value = (contentLength > 0) ? ((int)Math.Round((double)location / (double)Height * (double)contentLength)) : location;
                    Value = value;
                    ScrolledEventHandle scrolledEvent = ScrolledEvent;
                    scrolledEvent?.Invoke(value);
                }
            }
        }

        private int GetScrollerSize()
        {
            // Auto-size styles use the computed thumb; others use the fixed size from the style.
            return Style.IsAutoSize ? scrollerSize : style.ScrollerSize;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush background = new LinearGradientBrush(ClientRectangle, startColor, endColor, LinearGradientMode.Horizontal))
            {
                pe.Graphics.FillRectangle(background, ClientRectangle);
            }
            using (Brush brush = new SolidBrush(scrollerColor))
            {
                // The thumb is drawn over the full-area gradient in a colour with alpha 100, so
                // the gradient shows through it.
                pe.Graphics.FillRectangle(brush, 0, scrollerLocation, Width, GetScrollerSize());
            }
        }

        private void OnScrollMouseDown(object sender, MouseEventArgs e)
        {
            // Taking focus lets arrow keys reach the KeyDown handler ScrollControl attaches.
            Focus();
            // A press below the thumb steps it down and above it steps it up, both repeated by
            // timer; a press on the thumb starts a drag.
            if (e.Y > scrollerLocation + GetScrollerSize())
            {
                direction = Direction.Down;
                downTimer.Start();
            }
            else if (e.Y < scrollerLocation)
            {
                direction = Direction.Up;
                upTimer.Start();
            }
            else
            {
                isDragging = true;
            }
        }

        private void OnScrollMouseUp(object sender, MouseEventArgs e)
        {
            downTimer.Stop();
            upTimer.Stop();
            isDragging = false;
        }

        private void OnScrollMouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                // Centres the thumb on the cursor.
                MoveScroller(scrollerLocation, e.Y - GetScrollerSize() / 2);
            }
        }

        private void OnDownTimerTick(object sender, EventArgs e)
        {
            lock (objLock)
            {
                // Moves only while a handle exists and the control is not disposed; ticks go on
                // until mouse up, and MoveScroller's clamp stops the thumb at the end.
                if (IsHandleCreated && !IsDisposed)
                {
                    MoveScroller(scrollerLocation, scrollerLocation + scrollStep);
                }
            }
        }

        private void OnUpTimerTick(object sender, EventArgs e)
        {
            lock (objLock)
            {
                if (IsHandleCreated && !IsDisposed)
                {
                    MoveScroller(scrollerLocation, scrollerLocation - scrollStep);
                }
            }
        }

        public void Scroll(Direction direction)
        {
            this.direction = direction;
            // A page step is one thumb length; otherwise Step is a percentage of the track, so
            // Step 10 on a 300-pixel track gives 30 pixels.
            int step = style.IsPageStep ? GetScrollerSize() : ((int)Math.Round((double)style.Step / 100.0 * (double)Height));
            if (direction == Direction.Up)
            {
                step = -step;
            }
            MoveScroller(scrollerLocation, scrollerLocation + step);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timers are owned by components so Dispose releases them; both tick every 50 ms while
        /// a press beside the thumb is held.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            downTimer = new Timer(components);
            downTimer.Interval = 50;
            downTimer.Tick += OnDownTimerTick;
            upTimer = new Timer(components);
            upTimer.Interval = 50;
            upTimer.Tick += OnUpTimerTick;
            MouseDown += OnScrollMouseDown;
            MouseUp += OnScrollMouseUp;
            MouseMove += OnScrollMouseMove;
        }
    }
}
