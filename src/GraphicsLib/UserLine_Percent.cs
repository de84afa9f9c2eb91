using System.Xml.Schema;
using System.Drawing;

namespace GraphicsLib
{
    /// <summary>
    /// User-drawn percentage level line; overrides the same start, draw and hit-test members of
    /// UserLine as the Fibonacci line.
    /// </summary>
    public class UserLine_Percent : UserLine
    {
        public override void InitLineData(graphicRegionView grv, Point p)
        {
        }
        public override void Draw(graphicRegionView grv, Graphics gr, Pen p, Pen p2)
        {
        }
        public override bool PointAtLine(graphicRegionView grv, Point point, ref hitInfo info)
        {
            return true;
        }
    }
}
