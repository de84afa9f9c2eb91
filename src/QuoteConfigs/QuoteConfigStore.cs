using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Management;
using PublicLib;
using System.Drawing;
using CalroVel.Domain.Database.DataTable;

namespace QuoteConfigs
{
    /// <summary>
    /// Static holder, so every member is shared process-wide and the constructor below runs once,
    /// before any member is first used.
    /// </summary>
    static class QuoteConfigStore
    {
#region 字段
        /// <summary>
        /// These readonly lists are created empty in the static constructor and never reassigned,
        /// so callers can add to them without a null check.
        /// </summary>
        public static readonly List<CalroVel.Domain.GoldTrade.QuoInfo.MarketConfig> MarketConfigList;
        public static readonly List<CalroVel.Domain.GoldTrade.QuoInfo.MarketConfig> ExtraMarketConfigList;
        public static readonly List<CalroVel.Domain.GoldTrade.QuoInfo.FontConfig> FontConfigList;
        public static readonly List<CalroVel.Domain.GoldTrade.QuoInfo.FontConfig> FallbackFontConfigList;
        public static readonly List<CalroVel.Domain.GoldTrade.QuoInfo.CodeConfig> CodeConfigList;
        public static readonly List<CalroVel.Domain.GoldTrade.QuoInfo.CodeConfig> PendingCodeConfigList;
        public static readonly List<CalroVel.Domain.GoldTrade.QuoInfo.CodeConfig> AdditionalCodeConfigList;
       static object XmlManagerInstance;
public static object SessionState;
public static object ConfigRoot;
        public static Color RiskPriceColor;
        public static Color FallPriceColor;

#endregion

        /// <summary>
        /// ConfigRoot holds the quoConfig.xml path inside the configuration folder. It is built
        /// here once, so a later change to that folder is not picked up.
        /// </summary>
        static QuoteConfigStore()
        {
            XmlManagerInstance = new XmlManager();
            ConfigRoot = Path.Combine(文件夹位置配置.配置文件夹, "quoConfig.xml");
            MarketConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.MarketConfig>();
            ExtraMarketConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.MarketConfig>();
            FontConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.FontConfig>();
            FallbackFontConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.FontConfig>();
            CodeConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.CodeConfig>();
            PendingCodeConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.CodeConfig>();
            AdditionalCodeConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.CodeConfig>();
            // Color is a struct, so these are copies taken at type load. Changing the skin colours
            // afterwards does not update them.
            RiskPriceColor = CalroVel.UI.NTSkin.PriceRiskColor;
            FallPriceColor = CalroVel.UI.NTSkin.PriceFallColor;
        }

        public static void ResetConfigs()
        {
        }

        public static void SaveConfigs()
        {
        }

        public static Color ParseColor(object realCode)
        {
            return Color.Empty;
        }

        public static CalroVel.Domain.GoldTrade.QuoInfo.FontConfig GetPriceFont(object priceStatus)
        {
            return null;
        }

        public static void ApplyMarketIndex(int priceStatus)
        {
        }
    }
}
