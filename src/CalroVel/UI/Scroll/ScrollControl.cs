/*
 * Hosts one content control and scrolls it by offsetting its Location, using a vertical bar docked
 * right and a horizontal bar docked bottom. Assigning the content, a content resize or a change to
 * a visibility flag runs ResizeScroll, which decides which bars show and, for auto-size bar
 * styles, passes each bar the content extent, the visible extent and the current offset. The bars
 * report a scroll value through ScrolledEvent, which the handlers turn into a negative Top or Left
 * plus the margin. Wheel and arrow-key input from the content and from both bars goes to shared
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.UI.Scroll
{
    public class ScrollControl : Control
    {
        private bool showHorizontalScroll = true;

        private bool showVerticalScroll = true;

        /// <summary>
        /// These two flags only take effect while the matching Show flag is true; then the bar
        /// stays visible even when the content fits.
        /// </summary>
        private bool alwaysShowHorizontalScroll;

        private bool alwaysShowVerticalScroll;

        /// <summary>
        /// Added to the content's size when deciding whether it fits, and used as the content's
        /// offset at scroll value 0; setting it does not recompute the bars, it is read on the next
        /// ResizeScroll or scroll event.
        /// </summary>
        private Padding contentControlMargin;

        private Control contentControl;

        private IContainer components;

        private HorizontalScroll horizontalScroll;

        private VerticalScroll verticalScroll;

        /// <summary>
        /// Each visibility setter recomputes the bars at once; before ContentContrl is set,
        /// ResizeScroll returns without doing anything.
        /// </summary>
        public bool ShowHorizontalScroll
        {
            get
            {
                return showHorizontalScroll;
            }
            set
            {
                showHorizontalScroll = value;
                ResizeScroll();
            }
        }

        public bool ShowVerticalScroll
        {
            get
            {
                return showVerticalScroll;
            }
            set
            {
                showVerticalScroll = value;
                ResizeScroll();
            }
        }

        public bool AlwaysShowHorizontalScroll
        {
            get
            {
                return alwaysShowHorizontalScroll;
            }
            set
            {
                alwaysShowHorizontalScroll = value;
                ResizeScroll();
            }
        }

        public bool AlwaysShowVerticalScroll
        {
            get
            {
                return alwaysShowVerticalScroll;
            }
            set
            {
                alwaysShowVerticalScroll = value;
                ResizeScroll();
            }
        }

        public int HorizontalScrollSize { get; set; }

        public int VerticalScrollSize { get; set; }

        public bool HorizontalScrollVisible
        {
            get
            {
                return horizontalScroll.Visible;
            }
        }

        public bool VerticalScrollVisible
        {
            get
            {
                return verticalScroll.Visible;
            }
        }

        public Padding ContentControlMargin
        {
            get
            {
                return contentControlMargin;
            }
            set
            {
                contentControlMargin = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ContentContrl
        {
            get
            {
                return contentControl;
            }
            set
            {
                if (contentControl != null)
                {
                    contentControl.Resize -= OnContentControlResize;
                    contentControl.MouseWheel -= OnScrollMouseWheel;
                    contentControl.KeyDown -= OnScrollKeyDown;
                    Controls.Remove(contentControl);
                }
                // The previous content is detached and taken out first so a replaced control no
                // longer drives or shows in this container; the new value must not be null, since
                // it is dereferenced right after.
                contentControl = value;
                Controls.Add(contentControl);
                // Places the content where the scroll handlers put it for a scroll value of 0.
                contentControl.Location = new Point(ContentControlMargin.Left, ContentControlMargin.Top);
                contentControl.Resize += OnContentControlResize;
                contentControl.MouseWheel += OnScrollMouseWheel;
                contentControl.KeyDown += OnScrollKeyDown;
                ResizeScroll();
            }
        }

        /// <summary>
        /// The property initializer runs before the constructor body, so InitComponent can read the
        /// sub-styles; the bars take them only once, there.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ScrollStyle Style { get; set; } = new ScrollStyle();

        /// <summary>
        /// The bars are created first because InitComponent configures them. They become children
        /// only after their style, docking and size are set.
        /// </summary>
        public ScrollControl()
        {
            horizontalScroll = new HorizontalScroll();
            verticalScroll = new VerticalScroll();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitComponent();
            Controls.AddRange(new Control[2] { horizontalScroll, verticalScroll });
            horizontalScroll.ScrolledEvent += OnHorizontalScrolled;
            verticalScroll.ScrolledEvent += OnVerticalScrolled;
            horizontalScroll.MouseWheel += OnScrollMouseWheel;
            verticalScroll.MouseWheel += OnScrollMouseWheel;
            horizontalScroll.KeyDown += OnScrollKeyDown;
            verticalScroll.KeyDown += OnScrollKeyDown;
        }

        private void OnContentControlResize(object sender, EventArgs e)
        {
            ResizeScroll();
        }

        /// <summary>
        /// Sizes are compared against this control's full Width and Height. Example: content 400
        /// high with margins of 5 top and bottom gives 410, so in a 300-high control the vertical
        /// bar shows if ShowVerticalScroll is set. InitSize is reached only for auto-size styles
        /// because it throws otherwise.
        /// </summary>
        private void ResizeScroll()
        {
            if (contentControl == null)
            {
                return;
            }
            int contentHeight = contentControl.Height + contentControlMargin.Vertical;
            int contentWidth = contentControl.Width + contentControlMargin.Horizontal;
            verticalScroll.Visible = showVerticalScroll && (alwaysShowVerticalScroll || contentHeight > Height);
            horizontalScroll.Visible = showHorizontalScroll && (alwaysShowHorizontalScroll || contentWidth > Width);
            if (verticalScroll.Visible && verticalScroll.Style.IsAutoSize)
            {
                // The third argument is how far the content has scrolled: with a top margin of 5
                // and content Top at -45 it is 50, which keeps the thumb in place.
                verticalScroll.InitSize(contentHeight, Height, contentControlMargin.Top - contentControl.Top);
            }
            if (horizontalScroll.Visible && horizontalScroll.Style.IsAutoSize)
            {
                horizontalScroll.InitSize(contentWidth, Width, contentControlMargin.Left - contentControl.Left);
            }
        }

        private void OnVerticalScrolled(int value)
        {
            if (contentControl == null)
            {
                return;
            }
            // Example: value 50 with a top margin of 5 sets Top to -45, hiding the first 50
            // content pixels above the view.
            contentControl.Top = -value + ContentControlMargin.Top;
        }

        private void OnHorizontalScrolled(int value)
        {
            if (contentControl == null)
            {
                return;
            }
            contentControl.Left = -value + ContentControlMargin.Left;
        }

        /// <summary>
        /// Only the sign of Delta is used and zero counts as downward, so each event moves the
        /// vertical bar by one step.
        /// </summary>
        private void OnScrollMouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                verticalScroll.Scroll(Direction.Up);
            }
            else
            {
                verticalScroll.Scroll(Direction.Down);
            }
        }

        private void OnScrollKeyDown(object sender, KeyEventArgs e)
        {
            // Keys are ignored only when neither bar is visible; otherwise each arrow drives its
            // own bar.
            if (!HorizontalScrollVisible && !VerticalScrollVisible)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Up:
                    verticalScroll.Scroll(Direction.Up);
                    break;
                case Keys.Down:
                    verticalScroll.Scroll(Direction.Down);
                    break;
                case Keys.Left:
                    // Direction.Up and Down stand for toward the start and toward the end of the
                    // horizontal range.
                    horizontalScroll.Scroll(Direction.Up);
                    break;
                case Keys.Right:
                    horizontalScroll.Scroll(Direction.Down);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitComponent()
        {
            SuspendLayout();
            horizontalScroll.Style = Style.HorizontalScrollStyle;
            // Docking stretches each bar along its edge, so only the 9-pixel thickness from Size
            // lasts.
            horizontalScroll.Dock = DockStyle.Bottom;
            horizontalScroll.Size = new Size(250, 9);
            verticalScroll.Style = Style.VerticalScrollStyle;
            verticalScroll.Dock = DockStyle.Right;
            verticalScroll.Size = new Size(9, 250);
            ResumeLayout(false);
        }
    }
}
