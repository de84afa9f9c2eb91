/*
 * Request and range holders for charts. UpdateRequst lists keyed items, each with its own
 * parameter dictionary. ChartTrack keeps the K-line range, arbitrage dates and current cycle,
 * which starts at Day.
 */
using System.Collections.Generic;

namespace PublicLib
{
    /// <summary>
    /// 一组图表请求，每项有键和参数（ShowCount、StartTime、EndTime、IndexType）
    /// </summary>
    public class UpdateRequst
    {
        public List<ReqItem> Requst = new List<ReqItem>();

        public class ReqItem
        {
            public string Key;
            public IDictionary<string, object> Param = new Dictionary<string, object>();
        }
    }

    /// <summary>
    /// 图表的显示区间和周期
    /// </summary>
    public class ChartTrack
    {
        public bool IsArbitrage;
        public int KLineBegin;
        public int KLineEnd;
        public int ArbitStartDate;
        public int ArbitEndDate;
        public Struct.CycleType curCycle = Struct.CycleType.Day;
    }
}
