/*
 * Grid kinds for chart regions; DAY is zero and the default value.
 */
namespace GraphicsLib
{
	public enum regionGridType
	{
		DAY,
		MIN_MAIN,
		MIN
	}
}
