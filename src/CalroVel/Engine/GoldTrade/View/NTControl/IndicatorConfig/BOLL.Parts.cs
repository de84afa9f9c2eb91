using System;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class BOLL
    {
        public delegate void ConfigRefresh(string indicatorName);

        // 各周期：周期选择框显示该周期，日线和 60 分钟线各有自己的参数节
        private void Minute1() { cboBollEditType.CycleType = CycleType.Mins1; }
        private void Minute3() { cboBollEditType.CycleType = CycleType.Minute3; }
        private void Minute5() { cboBollEditType.CycleType = CycleType.Mins5; }
        private void Minute15() { cboBollEditType.CycleType = CycleType.Mins15; }
        private void Minute30() { cboBollEditType.CycleType = CycleType.Mins30; }
        private void Minute120() { cboBollEditType.CycleType = CycleType.Mins120; }

        private void Minute60()
        {
            SetMinute60IndicatorName(0);
            cboBollEditType.CycleType = CycleType.Mins60;
        }

        private void Daily()
        {
            SetDailyIndicatorName(0);
            cboBollEditType.CycleType = CycleType.Day;
        }

        /// <summary>
        /// 取消：回到读入的参数
        /// </summary>
        private void CancelConfig()
        {
            numBollN.Value = BollNNew = BollN;
            numBollM.Value = BollMNew = BollM;
        }

        /// <summary>
        /// N 加一，不超过上限
        /// </summary>
        private void AddParameter(string section)
        {
            numBollN.Value = Math.Min(numBollN.Maximum, numBollN.Value + 1);
        }

        private void ReduceParameter(string section)
        {
            numBollN.Value = Math.Max(numBollN.Minimum, numBollN.Value - 1);
        }
    }
}
