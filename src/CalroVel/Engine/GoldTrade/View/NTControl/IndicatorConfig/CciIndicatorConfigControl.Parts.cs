namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class CciIndicatorConfigControl
    {
        public delegate void ConfigRefresh();
    }
}
