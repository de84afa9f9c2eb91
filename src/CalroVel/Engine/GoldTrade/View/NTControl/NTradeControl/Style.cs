/*
 * Style choices for these controls; None is zero and the default value.
 */
namespace CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl
{
	public enum Style
	{
		None,
		Style1,
		Style2
	}
}
