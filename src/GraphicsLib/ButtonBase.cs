/*
 * A custom-drawn button whose whole look follows one ButtonState value, which mouse and focus
 * handlers set through the ButtonState property so that each change repaints at once.
 * OnPaintAlways paints in a fixed order: surface, then text, then a border. The border is a plain
 * rectangle when BorderStyle is FixedSingle and otherwise is chosen by the current state.
 * PerformClick fakes a press by painting the pushed look, raising Click, then painting the normal
 * look, and it does so only when the button starts out Normal. The draw steps are virtual so that
 * subclasses can replace single pieces, as IconButton does for the text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GraphicsLib
{
    public class ButtonBase : ControlBase
    {
        private string m_ToolTip;

        /// <summary>
        /// Read by every draw method; combined flag values such as Checked | Pushed are matched
        /// explicitly in OnPaintAlways. Writing the field directly, as PerformClick does, skips the
        /// repaint done by the property setter.
        /// </summary>
        private ButtonState buttonState;

        /// <summary>
        /// Starts as the enum's zero value, None, when the constructors that take no border style
        /// are used.
        /// </summary>
        private BorderStyle borderStyle;

        /// <summary>
        /// When true, the Normal, Pushed and Focused borders also draw focus bounds inset 3 px; the
        /// FixedSingle border ignores it.
        /// </summary>
        private bool needDrawFocusedBounds;

        public string ToolTip
        {
            get 
            {
                return this.m_ToolTip;
            }
            set
            {
                this.m_ToolTip = value;   
            }
        }

        public ButtonState ButtonState
        {
            get 
            {
                return this.buttonState;
            }
            set
            {
                this.buttonState = value;
                // Invalidate only queues a repaint, and Update forces it to run now, so the new
                // state is on screen before the caller continues.
                this.Invalidate();
                this.Update();
            }
        }

        public ButtonBase()
        {
        }

        public ButtonBase(string text)
        {
            this.Text = text;
        }

        public ButtonBase(string text, BorderStyle borderStyle)
        {
            this.Text = text;
            this.borderStyle = borderStyle;
        }

        public void PerformClick()
        {
            // Paints through its own Graphics from CreateGraphics, which is disposed at the end on
            // both paths.
            PaintEventArgs e = new PaintEventArgs(this.CreateGraphics(), new Rectangle(0, 0, this.Width, this.Height));
            // From Pushed or Flat, for example while the mouse hovers, nothing is drawn and Click
            // is not raised.
            if (this.buttonState == ButtonState.Normal)
            {
                this.buttonState = ButtonState.Pushed;
                // Between the two frames, DoEvents processes pending window messages so each frame
                // can show before the next step.
                this.OnPaint(e);
                Application.DoEvents();
                // Click handlers run while the control is still drawn pushed.
                base.OnClick(EventArgs.Empty);
                this.buttonState = ButtonState.Normal;
                this.OnPaint(e);
                Application.DoEvents();
            }
            e.Graphics.Dispose();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Every border is computed from Width and Height, so the whole control must be
            // repainted.
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // An unfocused control does not show the pushed look on mouse down.
            if (this.Focused)
            {
                this.ButtonState = ButtonState.Pushed;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.ButtonState = ButtonState.Normal;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A release over the control goes back to the hover look (Flat); a release outside
            // returns it to Normal.
            if (this.ClientRectangle.Contains(e.Location))
            {
                this.ButtonState = ButtonState.Flat;
            }
            else
            {
                this.ButtonState = ButtonState.Normal;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Control.MouseButtons holds the live state of the buttons, so entering with the left
            // button held shows the pushed look again; otherwise the control switches to hover
            // unless it is already pushed.
            if ((MouseButtons & MouseButtons.Left) == MouseButtons.Left)
            {
                this.ButtonState = ButtonState.Pushed;
            }
            else if (this.ButtonState != ButtonState.Pushed)
            {
                this.ButtonState = ButtonState.Flat;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving always resets to Normal, even with a button held.
            this.ButtonState = ButtonState.Normal;
        }

        protected override int OnPaintAlways(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            this.DrawButtonSurface(g);
            this.DrawButtonTextOrImage(g);
            // FixedSingle skips the state switch entirely.
            if (this.borderStyle == BorderStyle.FixedSingle)
            {
                this.DrawButtonBorder_Flat(g);
                return 1;
            }
            // Any value not listed, such as Checked alone, draws no border.
            switch (this.buttonState)
            {
                case ButtonState.Normal:
                    this.DrawButtonBorder_Normal(g);
                    break;
                case ButtonState.Pushed:
                case ButtonState.Checked | ButtonState.Pushed:
                    this.DrawButtonBorder_Pushed(g);
                    break;
                case ButtonState.Inactive:
                // Every Inactive combination is drawn like Normal.
                case ButtonState.Checked | ButtonState.Inactive:
                case ButtonState.Pushed | ButtonState.Inactive:
                case ButtonState.Checked | ButtonState.Pushed | ButtonState.Inactive:
                    this.DrawButtonBorder_Normal(g);
                    break;
                case ButtonState.Flat:
                case ButtonState.Checked | ButtonState.Flat:
                    this.DrawButtonBorder_Focused(g);
                    break;
            }
            return 1;
        }

        public BorderStyle BorderStyle
        {
            get { return this.borderStyle; }
            set { this.borderStyle = value; }
        }

        public bool NeedDrawFocusedBounds
        {
            get { return this.needDrawFocusedBounds; }
            set { this.needDrawFocusedBounds = value; }
        }

        protected virtual void DrawButtonBorder_Flat(Graphics g)
        {
            // A 1 px pen outlines the rectangle edges, so for a 20x20 control the lines run from 0
            // to 18.
            Rectangle rect = new Rectangle(0, 0, this.Width - 2, this.Height - 2);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(this.ForeColor, 1f))
                g.DrawRectangle(pen, rect);
        }

        protected virtual void DrawButtonBorder_Pushed(Graphics g)
        {
            Pen pen = new Pen(Color.FromArgb(100, 100, 100), 1f);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Dark lines on the top and left only give a sunken look. This pen is disposed by hand
            // at the end rather than with using.
            g.DrawLine(pen, 0, 0, base.Width - 1, 0);
            g.DrawLine(pen, 0, 0, 0, base.Height - 1);
            
            if (this.needDrawFocusedBounds)
            {
                // The bounds rectangle for a 20x20 control spans 3..16, the same inset the surface
                // gradient uses.
                using (Pen boundsPen = new Pen(Color.FromArgb(217, 217, 217)))
                    this.DrawFocusedBounds(g, new Rectangle(3, 3, base.Width - 7, base.Height - 7), boundsPen, ButtonBase.focusedPen);
            }
            pen.Dispose();
        }

        protected virtual void DrawButtonBorder_Focused(Graphics g)
        {
            Pen color = new Pen(Color.FromArgb(100, 100, 100), 1f);
            Pen pen2 = new Pen(Color.FromArgb(240, 240, 240), 1f);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Dark bottom and right edges with light top and left edges give a raised look; the
            // code is the same as in DrawButtonBorder_Normal.
            g.DrawLine(color, 0, base.Height - 1, base.Width - 1, base.Height - 1);
            g.DrawLine(color, base.Width - 1, 0, base.Width - 1, base.Height - 1);

            g.DrawLine(pen2, 0, 0, base.Width - 2, 0);
            g.DrawLine(pen2, 0, 0, 0, base.Height - 2);

            if (this.needDrawFocusedBounds)
            {
                using (Pen boundsPen = new Pen(Color.FromArgb(217, 217, 217)))
                    this.DrawFocusedBounds(g, new Rectangle(3, 3, base.Width - 7, base.Height - 7), boundsPen, ButtonBase.focusedPen);
            }
            color.Dispose();
            pen2.Dispose();
        }

        protected virtual void DrawButtonBorder_Normal(Graphics g)
        {
            Pen color = new Pen(Color.FromArgb(100, 100, 100), 1f);
            Pen pen2 = new Pen(Color.FromArgb(240, 240, 240), 1f);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            g.DrawLine(color, 0, base.Height - 1, base.Width - 1, base.Height - 1);
            g.DrawLine(color, base.Width - 1, 0, base.Width - 1, base.Height - 1);

            g.DrawLine(pen2, 0, 0, base.Width - 2, 0);
            g.DrawLine(pen2, 0, 0, 0, base.Height - 2);
           
            if (this.needDrawFocusedBounds)
            {
                using (Pen boundsPen = new Pen(Color.FromArgb(217, 217, 217)))
                    this.DrawFocusedBounds(g, new Rectangle(3, 3, base.Width - 7, base.Height - 7), boundsPen, ButtonBase.focusedPen);
            }
            color.Dispose();
            pen2.Dispose();
        }

        protected virtual void DrawButtonTextOrImage(Graphics g)
        {
            Rectangle layout = new Rectangle(0, 0, this.Width, this.Height);
            if (!string.IsNullOrEmpty(this.Text))
            {
                // A disabled control keeps this grey. Only the exact Pushed value gets the blue
                // text, and Checked | Pushed falls to the default grey.
                Color color = Color.FromArgb(80, 80, 80);
                if (this.Enabled)
                {
                    switch (this.buttonState)
                    {
                        case ButtonState.Flat:
                        case ButtonState.Checked | ButtonState.Flat:
                            color = Color.FromArgb(0, 34, 150);
                            break;
                        case ButtonState.Pushed:
                            color = Color.FromArgb(0, 0, 150);
                            break;
                        default:
                            color = Color.FromArgb(80, 80, 80);
                            break;
                    }
                }
                Size size = ButtonBase.MeasureTextRenderer.measureText(g, Text, base.Font, layout.Size);
                // Centres the measured text, for example at x = (100 - 40) / 2 = 30 for 40 px of
                // text on a 100 px button, with 2 px of slack so it is not clipped.
                TextRenderer.DrawText(g, Text, Font, new Rectangle((Width - size.Width) / 2, (base.Height - size.Height) / 2, size.Width + 2, size.Height + 2), color, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.ExternalLeading);
            }
        }

        protected virtual void DrawButtonSurface(Graphics g)
        {
            Color color = this.BackColor;
            // Clearing to light grey first fills the 3 px margin around the gradient. A disabled
            // control fades from white.
            g.Clear(Color.FromArgb(240, 240, 240));
            if (!this.Enabled)
            {
                color = Color.White;
            }
            else
            {
                switch (this.buttonState)
                {
                    case ButtonState.Flat:
                    case ButtonState.Checked | ButtonState.Flat:
                        color = Color.FromArgb(230, 230, 230);
                        break;
                    case ButtonState.Pushed:
                        color = Color.FromArgb(230, 230, 255);
                        break;
                    default:
                        color = Color.FromArgb(230, 255, 230);
                        break;
                }
            }
            // The gradient goes from the state colour to BackColor at 45 degrees, inside a 3 px
            // inset; a 20x20 button fills 3..16.
            // A button of 7 px or less has no room for it.
            if (base.Width > 7 && base.Height > 7)
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(3, 3, base.Width - 7, base.Height - 7), color, this.BackColor, 45f))
                    g.FillRectangle(brush, new Rectangle(3, 3, base.Width - 7, base.Height - 7));
        }
    }
}
