/*
 * Three alarm kinds numbered 1 to 3, so zero matches no member.
 */
namespace CalroVel.Domain.GoldTrade.State
{
	public enum AlarmType
	{
		保持监控 = 1,
		弹出窗口,
		预警声音
	}
}
