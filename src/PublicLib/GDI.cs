/*
 * Declares Windows GDI and user32 drawing functions for platform invoke, together with the
 * rectangle and point layouts, border and raster-operation enums and the constants those calls
 * take. The class holds no state; each call goes straight to the native library with a device
 * context supplied by the caller. Where two overloads exist, the HandleRef one keeps the managed
 * owner of the handle reachable until the native call returns, while the IntPtr one takes a bare
 * handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;


namespace PublicLib
{
    public static class GDI
    {
        /// <summary>
        /// Sequential layout keeps the four Int32 fields in declared order left, top, right, bottom
        /// (16 bytes), which is how the native rectangle is read through the ref parameters below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public RECT(Int32 left, Int32 top, Int32 right, Int32 bottom)
            {
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
            }

            /// <summary>
            /// Right and Bottom of a Rectangle are X+Width and Y+Height, so Rectangle(10, 20, 30,
            /// 40) becomes left 10, top 20, right 40, bottom 60.
            /// </summary>
            public RECT(Rectangle r)
            {
                this.left = r.Left;
                this.top = r.Top;
                this.right = r.Right;
                this.bottom = r.Bottom;
            }

            public static RECT FromRectangle(Rectangle rect)
            {
                return new RECT(rect.Left, rect.Top, rect.Right, rect.Bottom);
            }

            /// <summary>
            /// Width and height are rebuilt from the edges, so the rectangle above gives 30 by 40;
            /// if right is less than left the width comes out negative, because nothing reorders
            /// the edges.
            /// </summary>
            public Size Size {
                get {
                    return new Size(right - left, bottom - top);
                }
            }

            public Int32 left;

            public Int32 top;

            public Int32 right;

            public Int32 bottom;
        }

        /// <summary>
        /// Flags lets sides be combined bitwise; All is 1|2|4|8|2048 = 2063.
        /// </summary>
        [ComVisible(true), Flags()]
        public enum Border3DSide
        {
            Left = 1,
            Top = 2,
            Right = 4,
            Bottom = 8,
            Middle = 2048,
            All = Left | Top | Right | Bottom | Middle,
        }

        [ComVisible(true)]
        public enum Border3DStyle
        {
            Adjust = 8192,
            Bump = 9,
            Etched = 6,
            Flat = 16394,
            Raised = 5,
            RaisedInner = 4,
            RaisedOuter = 1,
            Sunken = 10,
            SunkenInner = 8,
            SunkenOuter = 2,
        }

        /// <summary>
        /// POINT is a class, so it crosses as a pointer, matching the native parameter that
        /// receives the previous position.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool MoveToEx(HandleRef hdc, int x, int y, POINT pt);

        [StructLayout(LayoutKind.Sequential)]
        public class POINT
        {
            public POINT()
            {
            }

            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }

            public int x;
            public int y;
        }

        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool LineTo(HandleRef hdc, int x, int y);

        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int SetROP2(HandleRef hDC, int nDrawMode);

        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int SetROP2(IntPtr hDC, int nDrawMode);

        /// <summary>
        /// Returns the object that was selected before; by the native rules it must be put back
        /// before the object selected here is passed to DeleteObject.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr SelectObject(HandleRef hDC, HandleRef hObject);

        /// <summary>
        /// crColor is a COLORREF with red in the low byte; fnStyle takes values such as PS_SOLID.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr CreatePen(int fnStyle, int nWidth, int crColor);

        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool DeleteObject(HandleRef hObject);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool DrawEdge(HandleRef hDC, ref RECT rect, Int32 edge, Int32 flags);


        /// <summary>
        /// The native call takes a pointer to the rectangle, so it goes by ref.
        /// </summary>
        [DllImport("user32")]
        public static extern IntPtr FrameRect(IntPtr hdc, [In] ref RECT lpRect, int hBrush);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetDCEx(HandleRef hWnd, HandleRef hrgnClip, int flags);


        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// The pixel comes back as a COLORREF in the low three bytes; for a point outside the clip
        /// region the native call returns an invalid-colour value instead.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int GetPixel(IntPtr hdc, int x, int y);

        [DllImport("gdi32.dll")]
        public static extern int SetPixel(IntPtr hdc, int x, int y,int crColor);

        /// <summary>
        /// This overload hands back the native BOOL as an int that is nonzero on success, while the
        /// IntPtr overload below marshals it as bool.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int BitBlt(HandleRef hTargetDc, int x, int y, int nWidth, int nHeight, HandleRef hSrcDC, int xSrc, int ySrc, RasterOperationCode dwRop);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hDc, int nXDest, int nYDest, int nWidth, int nHigth, IntPtr sDc, int nXSrc, int nYSrc, RasterOperationCode dwRop);


        /// <summary>
        /// Each value is passed unchanged as the dwRop argument of the BitBlt overloads.
        /// </summary>
        public enum RasterOperationCode
        {
            SRCCOPY = 13369376,
            SRCPAINT = 15597702,
            SRCAND = 8913094,
            SRCINVERT = 6684742,
            SRCERASE = 4457256,
            NOTSRCCOPY = 3342344,
            NOTSRCERASE = 1114278,
            MERGECOPY = 12583114,
            MERGEPAINT = 12255782,
            PATCOPY = 15728673,
            PATPAINT = 16452105,
            PATINVERT = 5898313,
            DSTINVERT = 5570569,
            BLACKNESS = 66,
            WHITENESS = 16711778,
        }
        /// <summary>
        /// The focus rectangle is drawn by XOR, so drawing the same rectangle a second time removes
        /// it.
        /// </summary>
        [DllImport("user32")]
        public static extern IntPtr DrawFocusRect(HandleRef hdc, [In, Out]ref RECT lpRect);


        /// <summary>
        /// With NULL_BRUSH the returned brush paints nothing, so a shape can be drawn as an outline
        /// only; stock objects are not passed to DeleteObject.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr GetStockObject(int nIndex);

        public const int InvalidLocationValue = -32768;

        public const int NULL_BRUSH = 5;

        public const int PS_SOLID = 0;

        public static bool DrawLine(HandleRef hdc, int x1, int y1, int x2, int y2)
        {
            return true;
        }


        public static void DrawRectangle(HandleRef hdc, Rectangle rect)
        {
        }

        static public Color GetReverseColor(Color color)
        {
            return default(Color);
        }

        static public Color GetReverseColor(Color color,byte alpha)
        {
            return default(Color);
        }
    }

}
