using System.Drawing;

namespace CalroVel.UI
{
    /// <summary>
    /// 皮肤颜色
    /// </summary>
    public static class NTSkin
    {
        /// <summary>
        /// 风险价格颜色
        /// </summary>
        public static readonly Color PriceRiskColor = Color.Yellow;

        /// <summary>
        /// 下跌价格颜色
        /// </summary>
        public static readonly Color PriceFallColor = Color.Lime;
    }
}
