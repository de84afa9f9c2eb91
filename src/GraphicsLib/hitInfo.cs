/*
 * Result of a chart hit test: a tag, the indicator, line, point and region indexes, and two flags.
 */
namespace GraphicsLib
{
	public struct hitInfo
	{
		public INFO_TAG type;
		public int indicatorIndex;
		public int lineIndex;
		public int pointIndex;
		public int regionIndex;
		public bool isAuctionLine;
		public bool isOnUserPoint;
	}
}
