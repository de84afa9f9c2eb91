/*
 * Two-value flag with VALIDATE as 1 and NOT as 0, the default value.
 */
namespace CalroVel.Engine.GoldTrade.Message.Trade
{
	public enum SyPinFlag
	{
		VALIDATE = 1,
		NOT = 0
	}
}
