/*
 * Holds quote display settings in static lists. The static constructor fills them with built-in
 * defaults, ResetConfigs overlays sections read under a "Quotation" node, and SaveConfigs writes
 * the same three sections back to quoConfig.xml. Read and Write both use XmlSerializer with the
 * section name as the root element, so the names used when saving must match those used when
 * loading. The lists are readonly references changed in place, so code holding a list sees later
 * reloads.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Management;
using PublicLib;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using CalroVel.Domain.GoldTrade.QuoInfo;

namespace QuoteConfigs
{
    static class QuoteConfigStore
    {
#region 字段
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
        /// The lists must exist before ResetConfigs runs, since it clears and fills them; the two
        /// price colours are copied from the skin once, when the type is initialised.
        /// </summary>
        static QuoteConfigStore()
        {
            XmlManagerInstance = new XmlManager();
            ConfigRoot = System.IO.Path.Combine(文件夹位置配置.配置文件夹, "quoConfig.xml");
            MarketConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.MarketConfig>();
            ExtraMarketConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.MarketConfig>();
            FontConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.FontConfig>();
            FallbackFontConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.FontConfig>();
            CodeConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.CodeConfig>();
            PendingCodeConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.CodeConfig>();
            AdditionalCodeConfigList = new List<CalroVel.Domain.GoldTrade.QuoInfo.CodeConfig>();
            RiskPriceColor = CalroVel.UI.NTSkin.PriceRiskColor;
            FallPriceColor = CalroVel.UI.NTSkin.PriceFallColor;
            ResetConfigs();
        }

        /// <summary>
        /// 默认配置：贵金属和外汇行情表的字段（QuoConstant）、行情文字的字体和颜色；quoConfig.xml 中有的再覆盖
        /// </summary>
        public static void ResetConfigs()
        {
            // Clearing first lets ResetConfigs run repeatedly without duplicating default rows.
            MarketConfigList.Clear();
            ExtraMarketConfigList.Clear();
            FontConfigList.Clear();
            FillFields(MarketConfigList, QuoConstant.defaultMarketAllFieldInfo);
            FillFields(ExtraMarketConfigList, QuoConstant.defaultForexAllFieldInfo);
            FontConfigList.Add(new FontConfig { Ename = "quote", Font = "SimSun, 9pt", Color = "White" });
            XmlNode root = ((XmlManager)XmlManagerInstance).ReadConfig("Quotation") as XmlNode;
            // With no stored configuration, the defaults filled above stand.
            if (root == null)
                return;
            // A section present in the XML replaces that whole default list rather than merging
            // with it; a missing section leaves the list's defaults.
            Read(root, "MarketConfigs", MarketConfigList);
            Read(root, "ForexConfigs", ExtraMarketConfigList);
            Read(root, "FontConfigs", FontConfigList);
        }

        /// <summary>
        /// 写入配置文件夹的 quoConfig.xml
        /// </summary>
        public static void SaveConfigs()
        {
            XmlManager doc = new XmlManager();
            // The root and section names mirror those ResetConfigs reads, so a saved file loads
            // back into the same lists.
            doc.AppendChild(doc.CreateElement("Quotation"));
            Write(doc.DocumentElement, "MarketConfigs", MarketConfigList);
            Write(doc.DocumentElement, "ForexConfigs", ExtraMarketConfigList);
            Write(doc.DocumentElement, "FontConfigs", FontConfigList);
            // CreateDirectory does nothing if the folder already exists; Save then overwrites any
            // earlier file.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName((string)ConfigRoot));
            doc.Save((string)ConfigRoot);
        }

        private static void FillFields(List<MarketConfig> list, string[,] fields)
        {
            // Columns 0 to 3 of each row go to Type, Ename, Cname and ColumnWidth; rows whose
            // column 1 is "end" are skipped, and every added field starts with Hide set to
            // "false".
            for (int i = 0; i < fields.GetLength(0); i++)
                if (fields[i, 1] != "end")
                    list.Add(new MarketConfig { Type = fields[i, 0], Ename = fields[i, 1], Cname = fields[i, 2], ColumnWidth = fields[i, 3], Hide = "false" });
        }

        private static void Write<T>(XmlNode parent, string name, List<T> list)
        {
            // Serializing into a separate document and importing the element is needed because a
            // node from another XmlDocument cannot be appended directly.
            MemoryStream stream = new MemoryStream();
            new XmlSerializer(typeof(List<T>), new XmlRootAttribute(name)).Serialize(stream, list);
            stream.Position = 0;
            XmlDocument part = new XmlDocument();
            part.Load(stream);
            parent.AppendChild(parent.OwnerDocument.ImportNode(part.DocumentElement, true));
        }

        private static void Read<T>(XmlNode root, string name, List<T> list)
        {
            XmlNode node = root.SelectSingleNode(name);
            if (node == null)
                return;
            list.Clear();
            // XmlNodeReader lets the serializer read the section in place; the root attribute
            // carries the section name so it matches the element being read.
            list.AddRange((List<T>)new XmlSerializer(typeof(List<T>), new XmlRootAttribute(name)).Deserialize(new XmlNodeReader(node)));
        }

        /// <summary>
        /// 颜色名或 #RRGGBB，空时为 Color.Empty
        /// </summary>
        public static Color ParseColor(object colorText)
        {
            string text = colorText as string;
            // Null, empty or non-string input gives Color.Empty; "#FF0000" or a known colour name
            // such as "White" gives that colour.
            return string.IsNullOrEmpty(text) ? Color.Empty : ColorTranslator.FromHtml(text);
        }

        public static CalroVel.Domain.GoldTrade.QuoInfo.FontConfig GetPriceFont(object priceStatus)
        {
            // Matching compares the status's ToString text with Ename, so "quote" finds the
            // default entry; no match returns null, and a null status throws.
            return FontConfigList.Find(f => f.Ename == priceStatus.ToString());
        }

        public static void ApplyMarketIndex(int priceStatus)
        {
        }
    }
}
