/*
 * Exposes quote display settings as static members that point at QuoteConfigStore's lists, a
 * "Quotation" entry read once when the class initializes, and price colors copied from NTSkin.
 * Resetting, color parsing and font lookup are passed on to QuoteConfigStore.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using PublicLib;
using CalroVel.UI;
using CalroVel.Domain.GoldTrade.QuoInfo;

namespace GoldTradeQuoteUi
{
    /// <summary>
    /// Static registry shared by the whole quote display: the lists are QuoteConfigStore's lists
    /// under other names, so callers clear or fill these instances rather than assign new ones.
    /// </summary>
    static internal class QuoteConfigRegistry
    {
        /// <summary>
        /// Readonly fixes only the reference; the list contents can still be changed through either
        /// name.
        /// </summary>
        public static readonly List<MarketConfig> MarketConfigsPrimary = QuoteConfigs.QuoteConfigStore.MarketConfigList;

        public static readonly List<MarketConfig> MarketConfigsSecondary = QuoteConfigs.QuoteConfigStore.ExtraMarketConfigList;
        public static readonly List<FontConfig> FontConfigsPrimary = QuoteConfigs.QuoteConfigStore.FontConfigList;
        public static readonly List<FontConfig> FontConfigsSecondary = QuoteConfigs.QuoteConfigStore.FallbackFontConfigList;
        public static readonly List<CodeConfig> CodeConfigsPrimary = QuoteConfigs.QuoteConfigStore.CodeConfigList;
        public static readonly List<CodeConfig> CodeConfigsSecondary = QuoteConfigs.QuoteConfigStore.PendingCodeConfigList;
        static XmlManager xmlManager = new XmlManager();
        /// <summary>
        /// Static initializers run in text order, so xmlManager above must stay first or this read
        /// meets a null manager.
        /// </summary>
        public static object LookupValue = xmlManager.ReadConfig("Quotation");
        public static object SharedState;
        /// <summary>
        /// Both colors are taken once, at type initialization; later changes on NTSkin do not reach
        /// these fields.
        /// </summary>
        public static System.Drawing.Color PriceRiskColor = NTSkin.PriceRiskColor;
        public static System.Drawing.Color PriceFallColor = NTSkin.PriceFallColor;

        public static void ResetState()
        { 
            // If ResetConfigs assigns new lists to the store rather than clearing them, the
            // readonly fields here keep the old instances.
            QuoteConfigs.QuoteConfigStore.ResetConfigs();
        }

        public static void RefreshQuotes()
        {  
        } 

        /// <summary>
        /// Both helpers pass their argument straight through, so parsing rules and lookup misses
        /// are decided by QuoteConfigStore.
        /// </summary>
        public static Color ToColor(object colorText) { return QuoteConfigs.QuoteConfigStore.ParseColor(colorText); }
        public static FontConfig FindFontConfig(object priceStatus) { return QuoteConfigs.QuoteConfigStore.GetPriceFont(priceStatus); }
        public static void HandleTick(int tick) { }
        public static void ApplyBinding(object ending, object s) { }
        public static void ProcessMessage(object s) { }
    }
}
