/*
 * Two user kinds; INDIVIDUAL is zero and therefore the default value.
 */
namespace CalroVel.Domain.GoldTrade
{
	public enum UserType
	{
		INDIVIDUAL,
		ARTIFICIALPERSON
	}
}
