/*
 * Reads the quote display settings from QuoteConfigStore. ApplyMarketSettings takes the font and
 * the text color from the "quote" price-font entry and falls back to a null font and white text
 * when that entry is absent. The up and down colors come from fixed values or from the store.
 */
using System;
using System.Drawing;
using QuoteConfigs;

namespace CalroVel.Domain.GoldTrade.QuoInfo
{
    public static partial class QuoGlobal
    {
        /// <summary>
        /// 读入行情显示配置（quoConfig.xml 或默认值）
        /// </summary>
        private static void InitializeMarket()
        {
            QuoteConfigStore.ResetConfigs();
        }

        /// <summary>
        /// 按当前配置设置行情文字的字体和颜色
        /// </summary>
        public static void ApplyMarketSettings()
        {
            // When there is no "quote" entry the font becomes null, so callers need their own
            // fallback.
            quoMarketFont = LoadMarketFont() as Font;
            quoMarketNormalColor = LoadMarketDefaultColor();
            // The normal color and the product color are both set to the same configured color.
            quoMarketProdColor = LoadMarketDefaultColor();
        }

        private static object LoadAppPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        private static object LoadMarketFont()
        {
            FontConfig font = QuoteConfigStore.GetPriceFont("quote");
            // The text is parsed by FontConverter, so it has to be in its invariant form, for
            // example "SimSun, 9pt" as offered by the quote text page.
            return font == null ? null : new FontConverter().ConvertFromInvariantString(font.Font);
        }

        private static Color LoadMarketBackColor()
        {
            return Color.Black;
        }

        private static Color LoadMarketDefaultColor()
        {
            FontConfig font = QuoteConfigStore.GetPriceFont("quote");
            return font == null ? Color.White : QuoteConfigStore.ParseColor(font.Color);
        }

        private static Color LoadMarketUpColor()
        {
            return Color.Red;
        }

        private static Color LoadMarketDownColor()
        {
            return QuoteConfigStore.FallPriceColor;
        }

        /// <summary>
        /// 按编号取的隐藏文本，这里不解出
        /// </summary>
        private static object LoadMarketNullValue(int id)
        {
            return null;
        }
    }
}
