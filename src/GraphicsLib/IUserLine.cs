/*
 * Chart line contract with a kind, a focus flag, points Dp1, Dp2 and an optional Dp3, and hit
 * rectangles; it is set up from a point, drawn with two pens, hit-tested into a hitInfo and
 * exported as XML.
 */
using System.Drawing;
using System.Xml;
namespace GraphicsLib
{
	public interface IUserLine
	{
		ULType ULType
		{
			get;
			set;
		}

		Rectangle[] PointRects
		{
			get;
			set;
		}

		bool Focused
		{
			get;
			set;
		}

		drawUserLineDataPoint Dp1
		{
			get;
			set;
		}

		drawUserLineDataPoint Dp2
		{
			get;
			set;
		}

		drawUserLineDataPoint? Dp3
		{
			get;
			set;
		}

		void InitLineData(graphicRegionView grv, Point p);

		void Draw(graphicRegionView grv, Graphics gr, Pen p, Pen p2);

		bool PointAtLine(graphicRegionView grv, Point point, ref hitInfo info);

		XmlNode ToXmlNode(XmlDocument xmldoc);
	}
}
