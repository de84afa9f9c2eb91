/*
 * A HashSet of alarms that carries a shared lock object for callers to synchronize on.
 */
using System.Collections.Generic;

namespace CalroVel.Engine.GoldTrade.View.NTForm.Alarm
{
    /// <summary>
    /// 预警集合：框架的 HashSet，加一个共用的锁对象
    /// </summary>
    public class HashedSet : HashSet<CalroVel.Domain.GoldTrade.Alarm>
    {
        public readonly object SyncRoot = new object();
    }
}
