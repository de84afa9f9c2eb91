/*
 * Holds the enum of moving-average indicator kinds in a static container.
 */
namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    public static class NTConstant
    {
        /// <summary>均线类指标：MA、均线八法、大盘参考均线</summary>
        public enum IndicatorType
        {
            MA,
            MA8,
            MarketMA
        }
    }
}
