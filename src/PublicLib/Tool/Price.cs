/*
 * Fetches a price table as XML from an HTTP price API and turns it into GoldMarket quotes, and
 * writes quotes back in the same XML shape. PriceProvider finds the API address in servers.ini in
 * the configuration folder. PriceReader downloads and parses. PriceWriter emits one Price element
 * per quote with invariant-culture numbers, matching what Parse reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Xml;

namespace PublicLib.Tool
{
    /// <summary>
    /// 价格接口的地址：config\servers.ini 中的 PRICE_API，默认本机 14861 端口
    /// </summary>
    public static class PriceProvider
    {
        public static string KeyPriceAPIUrl
        {
            get
            {
                string file = System.IO.Path.Combine(文件夹位置配置.配置文件夹, "servers.ini");
                // A missing file is treated as empty; the first line starting with "PRICE_API="
                // wins, its value trimmed, and the file is reread on every access.
                foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                    if (line.StartsWith("PRICE_API="))
                        return line.Substring("PRICE_API=".Length).Trim();
                return "http://127.0.0.1:14861/";
            }
        }
    }

    /// <summary>
    /// 皮肤文件夹（在配置文件夹下，空为不分皮肤）
    /// </summary>
    public static class SkinHelp
    {
        public static string sSkinPath = "";
    }

    /// <summary>
    /// 读取价格接口返回的价格表（PriceWriter 写的 XML）
    /// </summary>
    public class PriceReader
    {
        /// <summary>
        /// Public so callers can share them; Read and Parse never take these locks.
        /// </summary>
        public static readonly object lockMarket = new object();
        public static readonly object lockForex = new object();
        private readonly string url;

        public PriceReader(string url)
        {
            this.url = url;
        }

        public List<GoldMarket> Read()
        {
            XmlDocument doc = new XmlDocument();
            using (WebClient client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                doc.LoadXml(client.DownloadString(url));
            return Parse(doc);
        }

        public static List<GoldMarket> Parse(XmlDocument doc)
        {
            List<GoldMarket> list = new List<GoldMarket>();
            // The foreach casts each child of the root to XmlElement, so a comment or text node
            // there throws InvalidCastException.
            foreach (XmlElement node in doc.DocumentElement.ChildNodes)
            {
                // A missing attribute yields an empty string, which float.Parse rejects, so every
                // numeric attribute named below is required.
                Func<string, float> value = name => float.Parse(node.GetAttribute(name), CultureInfo.InvariantCulture);
                GoldMarket quote = new GoldMarket { QuoInfo = new QuoInfo { InstCode = node.GetAttribute("code"), InstName = node.GetAttribute("name") }, MarketCode = node.GetAttribute("market"), RecvRtnMarketData = new RecvRtnMarketData() };
                quote.NowBase = new Q_NowBase { LastPrice = value("last"), HighPrice = value("high"), LowPrice = value("low"), Volume = value("volume") };
                quote.NowStatic = new Q_NowStatic { PrevClose = value("prevClose"), OpenPrice = value("open") };
                // QuoInfo and RecvRtnMarketData were created above, which FillPrices needs; limit
                // prices are not read from the XML.
                quote.FillPrices();
                list.Add(quote);
            }
            return list;
        }
    }

    /// <summary>
    /// 价格表写成 XML：每个合约一个 Price 元素
    /// </summary>
    public static class PriceWriter
    {
        public static XmlManager Write(List<GoldMarket> list)
        {
            XmlManager doc = new XmlManager();
            XmlElement root = doc.CreateElement("Prices");
            doc.AppendChild(root);
            foreach (GoldMarket quote in list)
            {
                XmlElement node = doc.CreateElement("Price");
                node.SetAttribute("code", quote.QuoInfo.InstCode);
                node.SetAttribute("name", quote.QuoInfo.InstName);
                node.SetAttribute("market", quote.MarketCode);
                // Invariant culture keeps "." as the decimal separator, so Parse reads values back
                // under any locale, e.g. 1234.5f is written "1234.5".
                Action<string, float> set = (name, v) => node.SetAttribute(name, v.ToString(CultureInfo.InvariantCulture));
                set("last", quote.NowBase.LastPrice);
                set("prevClose", quote.NowStatic.PrevClose);
                set("open", quote.NowStatic.OpenPrice);
                set("high", quote.NowBase.HighPrice);
                set("low", quote.NowBase.LowPrice);
                set("volume", quote.NowBase.Volume);
                root.AppendChild(node);
            }
            return doc;
        }
    }
}
