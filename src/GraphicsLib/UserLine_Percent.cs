/*
 * Records the start point twice and draws by giving the inherited DrawLevels five quarter-step
 * fractions.
 */
using System.Xml.Schema;
using System.Drawing;

namespace GraphicsLib
{
    public class UserLine_Percent : UserLine
    {
        public override void InitLineData(graphicRegionView grv, Point p)
        {
            ULI.alEvents.Add(p);
            ULI.alEvents.Add(p);
        }
        public override void Draw(graphicRegionView grv, Graphics gr, Pen p, Pen p2)
        {
            // The fractions are 0, 0.25, 0.5, 0.75 and 1; pen p2 is not passed.
            DrawLevels(grv, gr, p, new[] { 0f, 0.25f, 0.5f, 0.75f, 1f });
        }
        public override bool PointAtLine(graphicRegionView grv, Point point, ref hitInfo info)
        {
            return true;
        }
    }
}
