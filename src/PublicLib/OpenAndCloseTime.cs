/*
 * Holds an open time and a close time, both stored as int.
 */
namespace PublicLib
{
	public struct OpenAndCloseTime
	{
		public int iOpenTime;
		public int iCloseTime;
	}
}
