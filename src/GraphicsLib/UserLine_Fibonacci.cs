/*
 * Records the start point twice, then draws the line by handing fixed level fractions to the
 * inherited DrawLevels.
 */
using System.Xml.Schema;
using System.Drawing;

namespace GraphicsLib
{
    public class UserLine_Fibonacci : UserLine
    {
        public override void InitLineData(graphicRegionView grv, Point p)
        {
            ULI.alEvents.Add(p);
            ULI.alEvents.Add(p);
        }
        public override void Draw(graphicRegionView grv, Graphics gr, Pen p, Pen p2)
        {
            // Six fractions run from 0 to 1, with 0.236, 0.382 and 0.618 between; only pen p is
            // passed, not p2.
            DrawLevels(grv, gr, p, new[] { 0f, 0.236f, 0.382f, 0.5f, 0.618f, 1f });
        }
        public override bool PointAtLine(graphicRegionView grv, Point point, ref hitInfo info)
        {
            return true;
        }
    }
}
