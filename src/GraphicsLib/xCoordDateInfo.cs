/*
 * One X-axis date entry: an index, a time stored as uint, and three display flags.
 */
namespace GraphicsLib
{
	public struct xCoordDateInfo
	{
		public int index;
		public uint time;
		public bool isDisDate;
		public bool isToDayOneIndex;
		public bool isNotDraw;
	}
}
