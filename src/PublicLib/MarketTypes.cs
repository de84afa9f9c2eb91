/*
 * Market kinds; None is zero and the three named markets take values 1 to 3.
 */
namespace PublicLib
{
	public enum MarketTypes
	{
		None,
		现货,
		远期,
		延期
	}
}
