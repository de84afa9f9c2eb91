/*
 * Draws a combo box with its own border, button area and list items on top of the NTComboBox base.
 * Mouse and drop-down events set ControlState, whose setter repaints on change. After the base
 * handles each WM_PAINT, WndProc redraws the border, the interior fill and the button images
 * chosen by that state and by Styles, with GetBounds supplying the rectangles. List items are
 * owner drawn in OnDrawItem, where XmlNode items show the trimmed value of their Text attribute
 * through GetItemText. Focus changes only trigger a repaint, and Dispose frees the six state
 * images made in the constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml;
using CalroVel.UI;

namespace CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl
{
    public class NTradeComboBox : NTComboBox
    {
        #region   变量
        /// <summary>
        /// Starts as Style2, so unless Styles is set, the button rectangle is inset 2 px top and
        /// bottom and the fill is inset 2 px left and right.
        /// </summary>
        private Style style = Style.Style2;
        /// <summary>
        /// Current look state, read by WndProc and OnDrawItem; write it only through the
        /// ControlState property so that each change repaints.
        /// </summary>
        private ControlState enumControlState = ControlState.Normal;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region  GDI++
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr dc);
        #endregion

        #region   图标变量

        private string GetNodeName = "File";
        /// <summary>
        /// Name of the attribute that GetItemText reads from XmlNode items.
        /// </summary>
        private string PropertyName = "Text";

        private Image imgBoxImageN;
        private Image imgBoxImageH;
        private Image imgBoxImageD;
        private Image imgComboxImageN;
        private Image imgComboxImageH;
        private Image imgComboxImageD;
        #endregion

        public NTradeComboBox()
        {
            // Runs first so that the components container exists and the focus handlers are
            // attached before painting is set up.
            InitializeComponent();
            // The state images are missing art: blank placeholders of the button's size.
            imgBoxImageN = new Bitmap(20, 20);
            imgBoxImageH = new Bitmap(20, 20);
            imgBoxImageD = new Bitmap(20, 20);
            imgComboxImageN = new Bitmap(20, 20);
            imgComboxImageH = new Bitmap(20, 20);
            imgComboxImageD = new Bitmap(20, 20);
            this.DoubleBuffered = true;
            // UserPaint with AllPaintingInWmPaint and ResizeRedraw sends all painting through
            // WM_PAINT and repaints on every resize, which is where WndProc adds the custom
            // border.
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            // Required for OnDrawItem to be called at all; every item gets the same fixed height.
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }


        public Style Styles
        {
            set
            {
                // Invalidates only when the value changes, so setting the same style again costs
                // no repaint.
                if (this.style != value)
                {
                    this.style = value;
                    this.Invalidate();
                }
            }
            get { return style; }
        }

        protected override void OnMouseHover(EventArgs e)
        {
            this.ControlState = ControlState.Hover;
            // Hovering opens a closed list and closes an open one; OnDropDownClosed then sets the
            // state back to Normal.
            this.DroppedDown = !this.DroppedDown;
            this.Invalidate();
            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.ControlState = ControlState.Normal;
            this.Invalidate();
            base.OnMouseLeave(e);
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.ControlState = ControlState.Pressed;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            this.ControlState = ControlState.Normal;
            this.Invalidate();
            base.OnDropDownClosed(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to draw, and nothing is drawn then, so the later
            // Index check always passes.
            if (e.Index < 0) return;

            e.DrawBackground();

            // This is an exact equality, not a flag test: an item counts as selected only when its
            // state is exactly these three flags, so Selected with Focus added is treated as
            // unselected.
            bool selected = (e.State == (DrawItemState.Selected | DrawItemState.NoAccelerator | DrawItemState.NoFocusRect));

            Graphics g = e.Graphics;

            // Only while hovering does a selected item get the gradient and outline; in every
            // other case the item gets a flat window-colour fill that paints over what
            // DrawBackground drew.
            if (ControlState == ControlState.Hover)
            {
                if (selected)
                {
                    using (LinearGradientBrush b = new LinearGradientBrush(e.Bounds, Color.FromArgb(255, 210, 171), Color.FromArgb(255, 186, 117), 90.0F))
                    {
                        g.FillRectangle(b, e.Bounds);
                    }
                    using (Pen p = new Pen(Color.FromArgb(225, 125, 5)))
                    {
                        // Width and Height are reduced by 1 so that the right and bottom edges of
                        // the outline fall inside the item bounds.
                        g.DrawRectangle(p, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
                    }
                }
                else
                {
                    using (LinearGradientBrush b = new LinearGradientBrush(e.Bounds, SystemColors.Window, SystemColors.Window, 90.0F))
                    {
                        g.FillRectangle(b, e.Bounds);
                    }
                }
            }
            else
            {
                using (LinearGradientBrush b = new LinearGradientBrush(e.Bounds, SystemColors.Window, SystemColors.Window, 90.0F))
                {
                    g.FillRectangle(b, e.Bounds);
                }
            }

            if (e.Index >= 0)
            {
                object o = Items[e.Index];
                // There are three kinds of item: an XmlNode shows its attribute text in black, a
                // Bitmap is stretched over the whole item, and anything else shows ToString in
                // ForeColor.
                if (o is XmlNode)
                {
                    string s;
                    GetItemText(o, out s);
                    // The text starts 20.5 px from the left and 3.3 px down, and NoWrap keeps long
                    // text on one line.
                    using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
                        g.DrawString(s, this.Font, Brushes.Black, new RectangleF(e.Bounds.X + 20.5f, e.Bounds.Y + 3.3f, e.Bounds.Width, e.Bounds.Height), format);
                }
                else if (o is Bitmap)
                {
                    g.DrawImage((Bitmap)o, e.Bounds);
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(this.ForeColor))
                        g.DrawString(o.ToString(), this.Font, brush, new RectangleF(e.Bounds.X + 20.5f, e.Bounds.Y + 3.3f, e.Bounds.Width, e.Bounds.Height));
                }
            }
        }


        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The base paints first, and everything below draws over its output.
            base.WndProc(ref m);
            if (m.Msg == 0xF)//Paint消息 
            {
                Graphics gp = null; IntPtr hdc = IntPtr.Zero;
                try
                {
                    // The control's own Graphics: a combo box has no non-client area, so this is
                    // the area GetWindowDC gives on Windows, and it also works where user32 is
                    // missing.
                    gp = this.CreateGraphics();
                    gp.SmoothingMode = SmoothingMode.HighSpeed;
                    Pen p = new Pen(Color.FromArgb(86, 125, 187));

                    Rectangle rect, Comborect;
                    GetBounds(out rect, out Comborect);
                    if (this.ControlState == ControlState.Pressed)
                    {

                        // The border is drawn with Width-1 and Height-1 so that all four edges
                        // land inside the client area.
                        gp.DrawRectangle(p, new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));

                        if (this.Styles == Style.Style1)
                        {
                            gp.DrawImage(imgBoxImageD, Comborect);

                            LinearGradientBrush liBrush = new LinearGradientBrush(new Point(1, 1), new Point(Width, Height), SystemColors.Window, SystemColors.Window);
                            Rectangle Rect1 = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
                            // Fills the interior inside the 1 px border with the window colour,
                            // covering what the base drew; both gradient colours are the same, so
                            // the fill is flat.
                            gp.FillRectangle(liBrush, Rect1);
                        }
                        else
                        {
                            gp.DrawImage(imgBoxImageD, Comborect);

                            LinearGradientBrush liBrush = new LinearGradientBrush(new Point(0, 1), new Point(Width, Height), SystemColors.Window, SystemColors.Window);
                            // Example: with rect 120x24 this gives (2,1,116,22), one pixel further
                            // in on the left and right than Style1.
                            Rectangle Rect1 = new Rectangle(rect.X + 2, rect.Y + 1, rect.Width - 4, rect.Height - 2);
                            gp.FillRectangle(liBrush, Rect1);

                        }

                        // The button image is drawn again after the fill because the fill
                        // rectangle also covers Comborect and would hide the first DrawImage.
                        gp.DrawImage(imgComboxImageD, Comborect);

                    }
                    else if (this.ControlState == ControlState.Normal)
                    {

                        // In the Normal state a focused box gets a window-coloured border and an
                        // unfocused one gets a fixed coloured border; the focus handlers repaint,
                        // so the border changes when focus moves.
                        if (this.Focused)
                        {
                            p = new Pen(SystemColors.Window);
                        }
                        else
                        {
                            p = new Pen(Color.FromArgb(250, 190, 125));
                        }

                        gp.DrawRectangle(p, new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));

                        if (this.Styles == Style.Style1)
                        {
                            gp.DrawImage(imgBoxImageN, Comborect);
                            LinearGradientBrush liBrush = new LinearGradientBrush(new Point(1, 1), new Point(Width, Height), SystemColors.Window, SystemColors.Window);
                            Rectangle Rect1 = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
                            gp.FillRectangle(liBrush, Rect1);

                        }
                        else
                        {
                            gp.DrawImage(imgBoxImageN, Comborect);

                            LinearGradientBrush liBrush = new LinearGradientBrush(new Point(0, 1), new Point(Width, Height), SystemColors.Window, SystemColors.Window);
                            // Width is reduced by 3 here, against 4 in the Pressed and Hover
                            // branches, so this fill reaches one pixel further to the right.
                            Rectangle Rect1 = new Rectangle(rect.X + 2, rect.Y + 1, rect.Width - 3, rect.Height - 2);
                            gp.FillRectangle(liBrush, Rect1);
                        }

                        gp.DrawImage(imgComboxImageN, Comborect);
                    }
                    else
                    {

                        // Any state other than Pressed or Normal, such as Hover, uses this border
                        // colour and the H images.
                        p = new Pen(Color.FromArgb(125, 165, 225));

                        gp.DrawRectangle(p, new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));

                        if (this.Styles == Style.Style1)
                        {
                            gp.DrawImage(imgBoxImageH, Comborect);

                            LinearGradientBrush liBrush = new LinearGradientBrush(new Point(1, 1), new Point(Width, Height), SystemColors.Window, SystemColors.Window);
                            Rectangle Rect1 = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
                            gp.FillRectangle(liBrush, Rect1);
                        }
                        else
                        {
                            gp.DrawImage(imgBoxImageH, Comborect);

                            LinearGradientBrush liBrush = new LinearGradientBrush(new Point(0, 1), new Point(Width, Height), SystemColors.Window, SystemColors.Window);
                            Rectangle Rect1 = new Rectangle(rect.X + 2, rect.Y + 1, rect.Width - 4, rect.Height - 2);
                            gp.FillRectangle(liBrush, Rect1);
                        }

                        gp.DrawImage(imgComboxImageH, Comborect);
                    }
                }
                catch { }
                finally
                {
                    // The Graphics from CreateGraphics is disposed here even when drawing throws,
                    // since the empty catch swallows the exception.
                    if (gp != null) gp.Dispose();
                }
            }
        }

        private void GetItemText(object o, out string text)
        {
            // SelectSingleNode(".") selects the node itself, and both branches give the same
            // result: the trimmed value of the PropertyName attribute, or an empty string when the
            // node has no such attribute.
            text = ((XmlNode)o).SelectSingleNode(".").Attributes[PropertyName] == null ? ((XmlNode)o).SelectSingleNode(".").Attributes[PropertyName] == null ? "" : ((XmlNode)o).SelectSingleNode(".").Attributes[PropertyName].Value.Trim() : ((XmlNode)o).SelectSingleNode(".").Attributes[PropertyName].Value.Trim();
        }

        private void GetBounds(out Rectangle rect, out Rectangle Comborect)
        {
            // A copy of ClientRectangle, used for the border and the fill.
            rect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
            if (this.Styles == Style.Style1)
            {
                // The button is the rightmost 20 px. For example, a 120x24 control gives
                // (100,1,20,22) in Style1 and (100,2,20,20) otherwise.
                Comborect = new Rectangle(base.Width - 20, 1, 20, this.Height - 2);
            }
            else
            {
                Comborect = new Rectangle(base.Width - 20, 2, 20, this.Height - 4);
            }
        }

        private void NTradeComboBox_GotFocus(object sender, EventArgs e)
        {
            // Repaints so that WndProc redraws the Normal-state border in the focused colour.
            this.Invalidate();
        }

        private void NTradeComboBox_LostFocus(object sender, EventArgs e)
        {
            // Repaints so that the Normal-state border switches back to the unfocused colour.
            this.Invalidate();
        }

        public ControlState ControlState
        {
            set
            {
                // Repaints only on a real change; the mouse handlers still call Invalidate
                // themselves.
                if (this.enumControlState != value)
                {
                    this.enumControlState = value;
                    this.Invalidate();
                }
            }
            get { return enumControlState; }
        }

        protected override void Dispose(bool disposing)
        {
            // The six images are freed whether or not disposing is true, and only the components
            // container depends on that flag.
            if (imgBoxImageN != null) imgBoxImageN.Dispose();
            if (imgBoxImageH != null) imgBoxImageH.Dispose();
            if (imgBoxImageD != null) imgBoxImageD.Dispose();
            if (imgComboxImageN != null) imgComboxImageN.Dispose();
            if (imgComboxImageH != null) imgComboxImageH.Dispose();
            if (imgComboxImageD != null) imgComboxImageD.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.GotFocus += new EventHandler(this.NTradeComboBox_GotFocus);
            this.LostFocus += new EventHandler(this.NTradeComboBox_LostFocus);
        }

    }
}
