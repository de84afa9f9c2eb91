/*
 * Global quote state shared across the library: contract lists, all received quotes, the open
 * windows, the user configuration and the trading time window. nowProduct starts as the same list
 * object as productCollection. Variety.InitData resets the lists, and SelectCurrentProducts
 * derives the current list from productCollection and config.Insts. Small helpers split cells,
 * size columns and save downloaded prices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PublicLib
{
    /// <summary>
    /// 行情全局数据：合约列表和行情链路收到的全部行情
    /// </summary>
    public static partial class PublicUnit
    {
        public static List<InstrumentObject> productCollection = new List<InstrumentObject>();
        public static List<InstrumentObject> contractigList = new List<InstrumentObject>();
        public static List<InstrumentObject> currentProductCollection = new List<InstrumentObject>();
        public static ObservableCollection<Quotation> allQuos = new ObservableCollection<Quotation>();
        public static InstumentClass m_MenuState = InstumentClass.行情;
        public static Quotation redQuo;
        /// <summary>交易模式的用户，未登录时为空</summary>
        public static TradeUser user;
        /// <summary>当前的合约表，即行情链路收到的合约</summary>
        public static List<InstrumentObject> nowProduct = productCollection;
        public static List<PriceLimit> listcode = new List<PriceLimit>();
        public static TimeSpan tgOpenTime;
        public static TimeSpan tgCloseTime;
        public static bool QUOLAST;
        public static bool QUOCLOSE;
        public static bool isTradeEveryDay;
        public static bool EnableTime;
        public static object IsTest;
        public static int ZiXuanHeight = 20;
        public static QuoterView quoterView = new QuoterView();
        public static QuoteForm m_QuoteForm = new QuoteForm();
        public static UserForm userForm = new UserForm();
        public static string requstCode1;
        public static string requstCode;
        public static string OpenCode;
        public static UserConfig config = new UserConfig();

        /// <summary>
        /// 剩余宽度平均分给各列
        /// </summary>
        public static int ConvertAutoSize(int width, int count)
        {
            // Integer division drops the remainder, e.g. width 100 over 3 columns gives 33; a
            // count of 0 or less returns the whole width.
            return count > 0 ? width / count : width;
        }

        /// <summary>
        /// 表格第一列 “名称\r代码” 拆成名称和代码
        /// </summary>
        public static string[] fromMarket(string cell)
        {
            // Splits on every carriage return, so "Gold\rAu" gives two parts and text without one
            // gives a single element.
            return cell.Split('\r');
        }

        public static string Utf8ToGB2312(string s)
        {
            return s;
        }

        /// <summary>
        /// 当前合约：自选合约（config.Insts），没有自选时为全部合约
        /// </summary>
        public static void SelectCurrentProducts()
        {
            // Empty entries are dropped, so "#Au#Ag" gives two codes and an empty string gives
            // none, which selects every contract.
            string[] insts = config.Insts.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
            // Builds a new list, so older references keep the old contents; codes must match
            // exactly, including case.
            currentProductCollection = productCollection.FindAll(p => insts.Length == 0 || Array.IndexOf(insts, p.InstCode) >= 0);
        }

        /// <summary>
        /// 保存下载的贵金属和外汇价格
        /// </summary>
        public static void SaveMarketPrice()
        {
            Data.SaveMarketPriceInfo();
            Data.SaveForexPriceInfo();
        }

        /// <summary>
        /// 代码比较用的形式，结果用 == 按值比较
        /// </summary>
        public static string StringToBytes(string s)
        {
            return s;
        }
    }
}
