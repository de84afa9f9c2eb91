/*
 * Enumerates form kinds; None is zero, so an unset field reads as None.
 */
namespace CalroVel.Common
{
	public enum FormType
	{
		None,
		Market,
		ForeignExchange,
		Customize
	}
}
