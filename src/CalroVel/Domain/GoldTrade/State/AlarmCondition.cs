/*
 * Condition codes run from 1 to 6, and the states start at 100, so Delay is 101 and Remove 102.
 */
namespace CalroVel.Domain.GoldTrade.State
{
	public enum AlarmCondition
	{
		YJ001最新价上破 = 1,
		YJ002最新价下破,
		YJ003今日涨幅大于,
		YJ004今日涨幅小于,
		YJ005今日跌幅大于,
		YJ006今日跌幅小于,
		// 预警的状态：条件已满足待提示、稍后提醒、已关闭
		Notice = 100,
		Delay,
		Remove
	}
}
