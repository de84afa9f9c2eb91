namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class OBV
    {
        public delegate void ConfigRefresh();
    }
}
