namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class IndicatorConfigControl2
    {
        public delegate void ConfigRefresh();

        /// <summary>
        /// 读出周期的参数，周期框显示该周期
        /// </summary>
        private void cbQuery(PublicLib.Struct.CycleType cycleType)
        {
            decimal[] values = Common.ConfigManager.GetIndicatorValue(this._indiName, cycleType);
            this._indi_WR1 = values[0];
            this._indi_WR2 = values[1];
            this.cboCycleType.CycleType = cycleType;
            this.InitData();
        }
    }
}
