/*
 * Indicator compute kinds; FTYPE_BOTH is 4, so FTYPE_CJD is 5 and FTYPE_MINAUCTION is 6.
 */
namespace PublicLib
{
	public enum IndicatorComputeType
	{
		FTYPE_DAY = 1,
		FTYPE_MIN,
		FTYPE_BOTH = 4,
		FTYPE_CJD,
		FTYPE_MINAUCTION
	}
}
