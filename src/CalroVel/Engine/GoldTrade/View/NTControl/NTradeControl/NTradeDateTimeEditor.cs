/*
 * A date-time editor control built on NTDateTimeEditor that swaps its inherited Image among three
 * square drop-down bitmaps as its state changes, and repaints itself on mouse hover, mouse leave,
 * focus loss and resize. The constructor assigns a style first; this builds the three bitmaps, so
 * any later SetState call has an image to show. SetState replaces the image only when the state
 * actually changes. While the list is open, painting first widens the control to DroppedWidth.
 * Disposal releases the base control first and then the three bitmaps.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CalroVel.UI;

namespace CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl
{
    public class NTradeDateTimeEditor : NTDateTimeEditor
    {
        /// <summary>
        /// Every assignment rebuilds all three bitmaps and shows the normal one, whatever state the
        /// control is currently in.
        /// </summary>
        public Style Styles
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
                StylesSet(value);
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Set true by a hover and false by a leave, or when focus is lost with the pointer
        /// outside; OnLostFocus reads it to decide whether to ignore the focus loss.
        /// </summary>
        private bool _mouseEnter = false;
        private int _iIndent = 3;
        /// <summary>
        /// Also the side length of each drop-down bitmap, so each one is 16 by 16.
        /// </summary>
        private static int _iDefaultHeight = 16; //编辑框的高度默认16个像素

        Color _clrFrameHover = Color.FromArgb(255, 195, 88);

        /// <summary>
        /// Starts at Normal, which matches the image that StylesSet shows.
        /// </summary>
        ControlState _state = ControlState.Normal;

        private Image _imgDropDownNormal;
        private Image _imgDropDownHover;
        private Image _imgDropDownPressed;

        Style _style;


        private System.ComponentModel.IContainer components;


        // 获取窗口DC  
        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);
        //释放上下文DC  
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        internal ControlState GetState()
        {
            return _state;
        }

        /// <summary>
        /// Hover and Pressed pick their own bitmaps, and any other value, including Normal, picks
        /// the normal one; setting Hover twice in a row reassigns nothing the second time.
        /// </summary>
        internal void SetState(ControlState value)
        {
            if (_state != value)
            {
                _state = value;

                switch (value)
                {
                    case ControlState.Hover:
                        Image = _imgDropDownHover;
                        break;

                    case ControlState.Pressed:
                        Image = _imgDropDownPressed;
                        break;

                    default:
                        Image = _imgDropDownNormal;
                        break;
                }
            }
        }

        public NTradeDateTimeEditor()
        {
            // Must come first so the bitmaps exist before anything switches the image.
            Styles = NTradeStyle.DateStyle1;
            // Lets the control receive focus, so the focus overrides below are reached.
            SetStyle(ControlStyles.Selectable, true);
            // MouseHover fires only after the pointer has rested over the control, not on entry,
            // so the hover flag lags the pointer.
            MouseHover += new EventHandler(EditorMouseHover);
            MouseLeave += new EventHandler(EditorMouseLeave);
        }

        /// <summary>
        /// Loads the drop-down images of the style; the art is missing, so they are blank
        /// placeholders, and shows the normal one.
        /// </summary>
        private void StylesSet(Style style)
        {
            _imgDropDownNormal = new Bitmap(_iDefaultHeight, _iDefaultHeight);
            _imgDropDownHover = new Bitmap(_iDefaultHeight, _iDefaultHeight);
            _imgDropDownPressed = new Bitmap(_iDefaultHeight, _iDefaultHeight);
            Image = _imgDropDownNormal;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (DroppedDown)
            {
                Width = DroppedWidth;
            }
            base.OnPaint(pe);
        }

        private void EditorMouseHover(object sender, EventArgs e)
        {
            _mouseEnter = true;
            // MousePosition is in screen coordinates, so it is converted to client coordinates
            // before the bounds test.
            if (ClientRectangle.Contains(PointToClient(Control.MousePosition)))
            {
                Invalidate();
            }
        }
        private void EditorMouseLeave(object sender, EventArgs e)
        {
            // Always repaints, so the hover look is cleared even if no hover ever fired.
            _mouseEnter = false;
            Invalidate();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnDropDown(EventArgs eventargs)
        {
            base.OnDropDown(eventargs);
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            base.OnCloseUp(eventargs);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // When the pointer is still over the control after a hover, it returns early: the flag
            // stays set, nothing repaints, and base.OnLostFocus is not called, so LostFocus
            // handlers do not run.
            if (_mouseEnter && ClientRectangle.Contains(PointToClient(Control.MousePosition)))
            {
                return;
            }
            _mouseEnter = false;
            
            Invalidate();

            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // Invalidates before the base handler runs, so the whole control repaints at its new
            // size.
            Invalidate();

            base.OnResize(e);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            
        }

        protected override void Dispose(bool disposing)
        {
            // Each bitmap is disposed only once and then set to null, so a repeated Dispose call
            // skips it; the empty catch keeps any exception from these calls from escaping.
            base.Dispose(disposing);

            try
            {
                if (_imgDropDownNormal != null)
                {
                    _imgDropDownNormal.Dispose();
                    _imgDropDownNormal = null;
                }

                if (_imgDropDownHover != null)
                {
                    _imgDropDownHover.Dispose();
                    _imgDropDownHover = null;
                }

                if (_imgDropDownPressed != null)
                {
                    _imgDropDownPressed.Dispose();
                    _imgDropDownPressed = null;
                }
            }
            catch
            {
            }
        }

        // Required method for designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Holds the GetComboBoxInfo import and the structures it fills, all private to this nested
        /// class.
        /// </summary>
        internal class ComboBoxNative
        {
            [DllImport("user32", EntryPoint = "GetComboBoxInfo")]
            private static extern bool GetComboBoxInfo(IntPtr hwnd, ref ComboBoxInfo info);

            // 组合框信息结构体  
            [StructLayout(LayoutKind.Sequential)]
            private struct ComboBoxInfo
            {
                /// <summary>
                /// Size of the structure in bytes, which Win32 reads before it fills the rest.
                /// </summary>
                public Int32 cbSize;
                /// <summary>
                /// Two rectangles followed by four window handles, in the same order as the native
                /// combo box info, so that sequential layout lines them up.
                /// </summary>
                public NativeRect itemBounds;
                public NativeRect buttonBounds;
                public IntPtr comboHandle;
                public IntPtr editHandle;
                public IntPtr listHandle;
                public IntPtr buttonHandle;
            }
            // 矩形结构体  
            [StructLayout(LayoutKind.Sequential)]
            private struct NativeRect
            {
                /// <summary>
                /// Same field order as the Win32 RECT, left, top, right, bottom, so it marshals
                /// directly.
                /// </summary>
                public int left;
                public int top;
                public int right;
                public int bottom;
            }
        }
    }
    
}
