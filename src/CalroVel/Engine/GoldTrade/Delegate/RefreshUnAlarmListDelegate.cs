/*
 * A singleton that passes alarm notices on to a single registered handler.
 */
using System;

namespace CalroVel.Engine.GoldTrade.Delegate
{
    /// <summary>
    /// 通知未处理预警列表：预警已显示（或处理）时调用登记的处理方法
    /// </summary>
    public class RefreshUnAlarmListDelegate
    {
        private static readonly RefreshUnAlarmListDelegate instance = new RefreshUnAlarmListDelegate();

        /// <summary>
        /// A public field: assigning it replaces any earlier handler.
        /// </summary>
        public Action<CalroVel.Domain.GoldTrade.Alarm, bool> Handler;

        public static RefreshUnAlarmListDelegate GetInstance()
        {
            return instance;
        }

        public void RefreshUnAlarmList(CalroVel.Domain.GoldTrade.Alarm alarm, bool handled)
        {
            // Reading the field once means a handler cleared on another thread between the check
            // and the call cannot cause a null call.
            Action<CalroVel.Domain.GoldTrade.Alarm, bool> handler = Handler;
            if (handler != null)
                handler(alarm, handled);
        }
    }
}
