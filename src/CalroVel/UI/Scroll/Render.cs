/*
 * Draws the scroll bar's parts with GDI+ for HorizontalScroll.OnPaint: DrawScroller paints the
 * thumb as a thick vertical line and the track as a horizontal line at mid-height, and DrawArrow
 * fills half the control and paints a triangle on it. Colours and pen widths come from the
 * ScrollStyle. Each call creates its own brushes and pens and disposes them before returning, so
 * no drawing state is shared between calls.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CalroVel.UI.Scroll
{
    /// <summary>
    /// 绘图类
    /// </summary>
    public class Render
    {
        /// <summary>
        /// 绘制左右按钮
        /// </summary>
        public static void DrawArrow(Graphics g, Control scroller, Direction direction, ScrollStyle style)
        {
            //计算三角形位置
            Point line01, line02, line03;
            Brush brush = new SolidBrush(style.ScrollHeaderArrowColor);
            // The triangle spans 80% of the height: a 20-pixel-high control gives len 16, so the
            // two base points sit at y 8 and y 12.
            int len = (int)(scroller.Height * 0.8);
            if (direction == Direction.LEFT)
            {
                int addX = 5;

                Rectangle rect = new Rectangle(0, 0, scroller.Width / 2, scroller.Height);
                using (Brush back = new SolidBrush(style.ScrollerHanderColorBegin))
                    g.FillRectangle(back, rect);

                line01 = new Point(addX + (int)(scroller.Width * 0.3), len / 2);
                line02 = new Point((int)(scroller.Width * 0.3) + addX - 2, scroller.Height - len / 2);
                // Halving and then doubling the margin cancel out, so the apex y equals len; with
                // height 20 that is 20 - 4 = 16.
                line03 = new Point(scroller.Width - 10, (int)(scroller.Height - (((scroller.Height - len) / 2.0) * 2)));
            }
            else
            {
                int addX = 13;
                Rectangle rect = new Rectangle(scroller.Width / 2, 0, scroller.Width / 2, scroller.Height);
                using (Brush back = new SolidBrush(style.ScrollerHanderColorBegin))
                    g.FillRectangle(back, rect);

                line01 = new Point(scroller.Width - addX - (int)(scroller.Width * 0.3), len / 2);
                line02 = new Point(scroller.Width - addX - (int)(scroller.Width * 0.3), scroller.Height - len / 2);
                line03 = new Point(addX, (int)(scroller.Height - (((scroller.Height - len) / 2.0) * 2)));
            }
            g.FillPolygon(brush, new Point[] { line01, line02, line03 });
            brush.Dispose();
        }

        /// <summary>
        /// 绘制滚动块
        /// </summary>
        public static void DrawScroller(Graphics g, Control scroller, int scrollerSize, int scrollerLocation, Direction direction, ScrollStyle style)
        {
            // Fixed to match the 20-pixel arrow width that the HorizontalScroll constructor sets;
            // the track is inset by it.
            int arrowWidth = 20;
            Pen trackPen = new Pen(style.ScrollerBorderColor, style.TrackerSize);
            Pen scrollerPen = new Pen(style.ScrollerHanderColorBegin, style.ScrollerSize);
            if (direction == Direction.LEFT)
            {
                // The pen is centred on the line, so the x shifts left by half its width. The line
                // ends at Height - (Height - 20) / 2, which is 25 for a height of 30, using
                // integer division.
                g.DrawLine(scrollerPen, scrollerLocation - (int)scrollerPen.Width / 2, 0, scrollerLocation - (int)scrollerPen.Width / 2, scroller.Height - (scroller.Height - 20) / 2);
                g.DrawLine(trackPen, arrowWidth + (int)trackPen.Width / 2, scroller.Height / 2, scroller.Width - arrowWidth + trackPen.Width, scroller.Height / 2);
            }
            else
            {
                g.DrawLine(scrollerPen, scrollerLocation + (int)scrollerPen.Width / 2, 0, scrollerLocation + (int)scrollerPen.Width / 2, scroller.Height - (scroller.Height - 20) / 2);
                g.DrawLine(trackPen, arrowWidth + (int)trackPen.Width / 2, scroller.Height / 2, scroller.Width - arrowWidth + trackPen.Width, scroller.Height / 2);
            }
            trackPen.Dispose();
            scrollerPen.Dispose();
        }

        public static void DrawTrack(Graphics g, Control scroller, Direction direction, ScrollStyle style)
        {
        }
    }
}
