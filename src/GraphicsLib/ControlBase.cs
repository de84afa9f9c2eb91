/*
 * Splits the Windows Forms paint callback into three overridable hooks. The first OnPaint calls
 * OnFirstPaint and then any FirstPaint subscribers. Every later OnPaint calls OnRePaint instead.
 * OnPaintAlways runs after either branch. The only state the hooks share is the m_FirstPaint flag,
 * which flips once per instance. The constructor sets double-buffered painting styles, and nested
 * helpers draw focus frames and measure text.
 */
namespace GraphicsLib
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Xml;

    public class ControlBase : Control
    {
        protected int getLocationType;
        protected string controlTypeName;
        public XmlNode confingXmlNode;
        public int retValue;
        /// <summary>
        /// Backing delegate for the FirstPaint event; OnPaint invokes it only on the first-paint
        /// branch, after OnFirstPaint has returned.
        /// </summary>
        private PaintEventHandler FirstPaintEvent;
        /// <summary>
        /// Starts false in the constructor and is set true on the first OnPaint; nothing here
        /// resets it, so the first-paint branch runs once per instance.
        /// </summary>
        private bool m_FirstPaint;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual int readChildConfig()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected float gPointByWidth(float inPerThousand)
        {
            return 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected float gPointByHeight(float inPerThousand)
        {
            return 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected float getLocationFromXmlStr(string inStr, int WidthOrHeight)
        {
            return 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private float ParseLocationToken(string token, int widthOrHeight)
        {
            return 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private float ParseLocationPair(string left, string right, int widthOrHeight)
        {
            return 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private float EvaluateExpression(string expression, int hOrW)
        {
            return 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual int OnFirstPaint(PaintEventArgs e)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual int OnPaintAlways(PaintEventArgs e)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual int OnRePaint(PaintEventArgs e)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            // The flag is raised before the hook runs, so a paint triggered from inside
            // OnFirstPaint or a subscriber takes the OnRePaint branch instead of repeating the
            // first-paint work.
            if (!this.m_FirstPaint)
            {
                this.m_FirstPaint = true;
                this.OnFirstPaint(e);
                // The delegate stays null until a handler is added, so the check skips the call
                // when nobody subscribed.
                if (this.FirstPaintEvent != null)
                {
                    this.FirstPaintEvent(this, e);
                }
            }
            else
            {
                this.OnRePaint(e);
            }
            // Runs last on every paint, so whatever it draws lies on top of the first-paint or
            // repaint output.
            this.OnPaintAlways(e);
        }

        /// <summary>
        /// Dotted pen of the focus rectangle.
        /// </summary>
        protected static readonly Pen focusedPen = new Pen(Color.Black) { DashStyle = DashStyle.Dot };

        /// <summary>
        /// A disabled control is drawn greyed and shifted.
        /// </summary>
        public bool DisplayAsDisabled { get; set; } = true;

        /// <summary>
        /// Frames the focus rectangle with the plain pen, then the focus pen over it.
        /// </summary>
        protected void DrawFocusedBounds(Graphics g, Rectangle rect, Pen pen, Pen focusPen)
        {
            // Both frames use the same rectangle, so the plain pen shows through the gaps of the
            // dotted pen. DrawRectangle covers x through x plus width, so a rectangle the full
            // size of the client area loses its right and bottom edges.
            g.DrawRectangle(pen, rect);
            g.DrawRectangle(focusPen, rect);
        }

        protected static class MeasureTextRenderer
        {
            /// <summary>
            /// Measures with the caller's Graphics, so the result matches text drawn on that
            /// surface; proposedSize is handed to TextRenderer unchanged.
            /// </summary>
            public static Size measureText(Graphics g, string text, Font font, Size proposedSize)
            {
                return TextRenderer.MeasureText(g, text, font, proposedSize);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ControlBase()
        {
            // Together these styles skip the separate background-erase pass and paint through an
            // off-screen buffer to reduce flicker. They also let BackColor carry an alpha below
            // 255.
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.m_FirstPaint = false;
            this.retValue = 0;
            this.controlTypeName = "ControlBase";
            this.getLocationType = 0;
            // The control starts with no XML configuration node; the shown code never assigns it.
            this.confingXmlNode = null;
        }

        public event PaintEventHandler FirstPaint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Adding a handler to the null delegate creates it; removing the last handler sets
                // it back to null, which the check in OnPaint relies on.
                this.FirstPaintEvent += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                this.FirstPaintEvent -= value;
            }
        }

        public bool CanAllowFocus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public virtual bool DoubleBuffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool IsFirstPaint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public bool SupportsTransparentBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
    }
}
