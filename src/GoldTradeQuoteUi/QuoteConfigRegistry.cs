using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using PublicLib;
using CalroVel.Infrastructure;
using CalroVel.UI;
using CalroVel.Domain.GoldTrade.QuoInfo;
using CalroVel.Domain.Business.QuoInfo;

namespace GoldTradeQuoteUi
{
    /// <summary>
    /// Static registry shared by the whole quote display; every list is created once at type load
    /// and never replaced, so callers clear or fill these instances rather than assign new ones.
    /// </summary>
    static internal class QuoteConfigRegistry
    {
        public static readonly List<MarketConfig> MarketConfigsPrimary = new List<MarketConfig>();

        public static readonly List<MarketConfig> MarketConfigsSecondary = new List<MarketConfig>();
        public static readonly List<FontConfig> FontConfigsPrimary = new List<FontConfig>();
        public static readonly List<FontConfig> FontConfigsSecondary = new List<FontConfig>();
        public static readonly List<CodeConfig> CodeConfigsPrimary = new List<CodeConfig>();
        public static readonly List<CodeConfig> CodeConfigsSecondary = new List<CodeConfig>();
        static XmlManager xmlManager = new XmlManager();
        /// <summary>
        /// Read once when the class is first touched, so later changes to the "Quotation" settings
        /// are not seen until restart.
        /// </summary>
        public static object LookupValue = xmlManager.ReadConfig("Quotation");
        public static object SharedState;
        /// <summary>
        /// Copied from the skin at type load; a later skin change does not update these fields.
        /// </summary>
        public static System.Drawing.Color PriceRiskColor = NTSkin.PriceRiskColor;
        public static System.Drawing.Color PriceFallColor = NTSkin.PriceFallColor;

        public static void ResetState()
        { 
        }

        public static void RefreshQuotes()
        {  
        } 

        public static Color ToColor(object a) { return default(Color); }
        public static FontConfig FindFontConfig(object a) { return null; }
        public static void HandleTick(int a) { }
        public static void ApplyBinding(object ending, object s) { }
        public static void ProcessMessage(object s) { }
    }
}
