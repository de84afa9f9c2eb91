/*
 * Static quote data shared by the pages, kept as dictionaries keyed by Q_Index with separate lock
 * objects next to them. The file also holds empty value classes used as dictionary values, the
 * page view callback interface, a small error logger and the global data-grid font settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PublicLib;

namespace CalroVel.Engine.GoldTrade.Framework
{
    /// <summary>
    /// 页面共用的行情数据
    /// </summary>
    public static class PageData
    {
        /// <summary>
        /// The lock objects are separate from the collections they sit beside and hold no data.
        /// </summary>
        public static readonly object lockSelectedGold = new object();
        public static List<string> m_listCode = new List<string>();
        public static readonly object lockDictMarket = new object();
        public static IDictionary<Q_Index, HQ_StaticData> dictionaryMarkets = new Dictionary<Q_Index, HQ_StaticData>();
        public static IDictionary<Q_Index, ExchangeTimer> dictionaryMarketForOptions = new Dictionary<Q_Index, ExchangeTimer>();
        /// <summary>
        /// A reassignable sequence; it starts as an empty list.
        /// </summary>
        public static IEnumerable<Q_Index> m_broadcastPriceSource = new List<Q_Index>();
        public static readonly object lockDictionaryMarketSource = new object();
        public static IDictionary<Q_Index, Market_Broadcast> dictionaryMarketSource = new Dictionary<Q_Index, Market_Broadcast>();
        public static readonly object lockDictionaryMarketSourceMarche = new object();
        public static IDictionary<Q_Index, GoldMarket> dictionaryMarketSourceMarche = new Dictionary<Q_Index, GoldMarket>();
    }

    public class HQ_StaticData
    {
    }

    public class ExchangeTimer
    {
    }

    public class Market_Broadcast
    {
    }

    public interface IPageView
    {
        void SetMultiCtrlOpenPrice(decimal price, float lowerLimit, float upLimit);
    }

    /// <summary>
    /// 页面日志
    /// </summary>
    public class PFLog
    {
        public static readonly PFLog Log = new PFLog();

        public void Error(string message, Exception ex)
        {
            // The exception is joined to the message through string concatenation, so its full
            // ToString text, including the stack trace, is written; a null exception leaves only
            // the message and a space.
            LogHelper.GetLogger().WriteLog(message + " " + ex);
        }
    }

    public static class PublicVariable
    {
        public static readonly GlobleConfig GlobleConfig = new GlobleConfig();
    }

    public class GlobleConfig
    {
        /// <summary>
        /// Data grids default to a 9-point regular font.
        /// </summary>
        public float FontSize_DataGrid = 9F;
        public FontStyle FontStyle_DataGrid = FontStyle.Regular;
    }
}
