/*
 * Tags stored in hitInfo.type; LINE is 0 and DAY_INFO_MINE is 1, while the others are set
 * explicitly.
 */
namespace GraphicsLib
{
	public enum INFO_TAG
	{
		LINE,
		DAY_INFO_MINE,
		DAY_WEIGHT = 0x00000002,
		USERLINE = 0x00040000,
		BLANK = 0x00800000
	}
}
