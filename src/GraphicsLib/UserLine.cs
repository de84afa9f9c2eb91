using System;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace GraphicsLib
{
    /// <summary>
    /// 画线的一个数据点：K线序号和价格
    /// </summary>
    public struct drawUserLineDataPoint
    {
        public int Index;
        public float Value;
    }

    /// <summary>
    /// 用户画线：两点间的线段；其他画线在它上面改画法
    /// </summary>
    public class UserLine : IUserLine
    {
        /// <summary>画线的点（Point），第一个是起点，最后一个跟着鼠标</summary>
        public class LineInfo
        {
            public readonly ArrayList alEvents = new ArrayList();
        }

        public readonly LineInfo ULI = new LineInfo();

        public ULType ULType { get; set; } = ULType.XianDuan;

        public Rectangle[] PointRects { get; set; } = new Rectangle[0];

        public bool Focused { get; set; }

        public drawUserLineDataPoint Dp1 { get; set; }

        public drawUserLineDataPoint Dp2 { get; set; }

        public drawUserLineDataPoint? Dp3 { get; set; }

        public virtual void InitLineData(graphicRegionView grv, Point p)
        {
            ULI.alEvents.Add(p);
            ULI.alEvents.Add(p);
        }

        /// <summary>
        /// 移动最后一个点
        /// </summary>
        public void MoveTo(Point p)
        {
            ULI.alEvents[ULI.alEvents.Count - 1] = p;
        }

        public virtual void Draw(graphicRegionView grv, Graphics gr, Pen p, Pen p2)
        {
            gr.DrawLine(p, grv.drawUserLineDataPointToCJPoint((Point)ULI.alEvents[0]), grv.drawUserLineDataPointToCJPoint((Point)ULI.alEvents[1]));
        }

        /// <summary>
        /// 点到线段的距离不超过 3 像素
        /// </summary>
        public virtual bool PointAtLine(graphicRegionView grv, Point point, ref hitInfo info)
        {
            Point a = (Point)ULI.alEvents[0], b = (Point)ULI.alEvents[1];
            double dx = b.X - a.X, dy = b.Y - a.Y, length = dx * dx + dy * dy;
            double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((point.X - a.X) * dx + (point.Y - a.Y) * dy) / length));
            double x = a.X + t * dx - point.X, y = a.Y + t * dy - point.Y;
            return x * x + y * y <= 9;
        }

        public XmlNode ToXmlNode(XmlDocument xmldoc)
        {
            XmlElement node = xmldoc.CreateElement("UserLine");
            node.SetAttribute("type", GetType().Name);
            foreach (Point p in ULI.alEvents)
                node.AppendChild(xmldoc.CreateElement("Point")).InnerText = p.X + "," + p.Y;
            return node;
        }

        /// <summary>
        /// 两点间按比例画水平线并标出比例
        /// </summary>
        protected void DrawLevels(graphicRegionView grv, Graphics gr, Pen p, float[] levels)
        {
            Point a = grv.drawUserLineDataPointToCJPoint((Point)ULI.alEvents[0]);
            Point b = grv.drawUserLineDataPointToCJPoint((Point)ULI.alEvents[1]);
            using (Font font = new Font("SimSun", 8f))
                foreach (float level in levels)
                {
                    int y = (int)(a.Y + (b.Y - a.Y) * level);
                    gr.DrawLine(p, Math.Min(a.X, b.X), y, Math.Max(a.X, b.X), y);
                    gr.DrawString((level * 100).ToString("0.#") + "%", font, p.Brush, Math.Max(a.X, b.X) + 2, y - 6);
                }
        }
    }
}
