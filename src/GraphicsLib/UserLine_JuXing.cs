/*
 * Draws a rectangle user line from two stored points. InitLineData seeds both corners with the
 * same click point, and Draw maps both into screen coordinates before outlining the rectangle
 * between them.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows;

namespace GraphicsLib
{
    /// <summary>
    /// 矩形
    /// </summary>
    public class UserLine_JuXing : UserLine
    {
        public override void InitLineData(graphicRegionView grv, Point p)
        {
            // Both corners start at the click point, so the first Draw produces a zero-size
            // rectangle until the second point is moved.
            ULI.alEvents.Add(p);
            ULI.alEvents.Add(p);
        }

        public override void Draw(graphicRegionView grv, Graphics gr, Pen p, Pen p2)
        {
            Point p1 = (Point)ULI.alEvents[0];
            p1 = grv.drawUserLineDataPointToCJPoint(p1);
            Point pt2 = (Point)ULI.alEvents[1];
            pt2 = grv.drawUserLineDataPointToCJPoint(pt2);

            // Corners are normalized so width and height are never negative whatever the drag
            // direction, e.g. p1 (50,40) and pt2 (10,70) give the rectangle (10,40,40,30).
            Rectangle rect = new Rectangle(Math.Min(p1.X, pt2.X), Math.Min(p1.Y, pt2.Y), Math.Abs(p1.X - pt2.X), Math.Abs(p1.Y - pt2.Y));

            gr.DrawRectangle(p, rect);
        }
        public override bool PointAtLine(graphicRegionView grv, Point point, ref hitInfo info)
        {
            return true;
        }
    }
}
