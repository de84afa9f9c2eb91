/*
 * Keeps process-wide static state for a quote client: selected chart codes and cycles, downloaded
 * gold and forex price lists, a goods code table and a market table. Loading clears a price list
 * under a PriceReader lock, then a background thread reads the price API and replaces the list.
 * Saving writes the current list to an XML file. Single-quote lookup checks the live quotations in
 * PublicUnit.allQuos before the downloaded lists. The market-table methods share _marketLock, and
 * AddMarket relies on SetMarket to store the value.
 */
using System;
using System.Threading;
using PublicLib.Struct;
using PublicLib.Tool;
using System.Collections.Generic;
using System.Windows.Forms;
using PublicLib.DoSomes;
using System.Collections;
using System.Linq;

namespace PublicLib
{
    public static partial class Data
    {
        public static string _sSelectCode = string.Empty;  //滚动时保存将拖动图形的代码
        private static string _graphiCode = string.Empty;
        /// <summary>
        /// Holds the enum's default value until GraphiCycle is assigned.
        /// </summary>
        private static CycleType _graphiCycle;
        public static int iGraphiFormCount = 0;
        public static string GraphiCode
        {
            get { return _graphiCode; }
            set { _graphiCode = value; }
        }
        public static CycleType GraphiCycle
        {
            get { return _graphiCycle; }
            set { _graphiCycle = value; }
        }

        private static string _graphiCode2 = string.Empty;
        public static string GraphiCode2
        {
            get { return _graphiCode2; }
            set { _graphiCode2 = value; }
        }

        private static CycleType _graphiCycle2;
        public static CycleType GraphiCycle2
        {
            get { return _graphiCycle2; }
            set { _graphiCycle2 = value; }
        }

        public const string DefaultCode = "Ag(T+D)";
        public const string DefaultCode1 = "AUD/USD";

        //涨跌助手数据
        public static object _lockDay = new object();
        public static List<GoldMarket> marketPriceList = new List<GoldMarket>();
        public static List<GoldMarket> forexPriceList = new List<GoldMarket>();
        private static object _marketPriceLock = new object();
        private static object _forexPriceLock = new object();

        /// <summary>
        /// 客户端读取最近市场价格信息API
        /// </summary>
        public static void LoadMarketPriceInfo()
        {
            //清空市场行情列表后启动下载线程
            lock (PriceReader.lockMarket)
            {
                // The clear runs under PriceReader's market lock, but the download thread started
                // below is not joined, so callers see an empty list until the download finishes.
                marketPriceList.Clear();
            }
            Thread myThread = new Thread(new ThreadStart(DownloadMarketPrice));
            myThread.Start();
        }

        public static void LoadForexPriceInfo()
        {
            //清空外汇行情列表后启动下载线程
            lock (PriceReader.lockForex)
            {
                forexPriceList.Clear();
            }
            Thread forexThread = new Thread(new ThreadStart(DownloadForexPrice));
            forexThread.Start();
        }

        //下载实时行情信息
        private static void DownloadMarketPrice()
        {
            try
            {
                PriceReader priceReader = new PriceReader(PriceProvider.KeyPriceAPIUrl + "currentmarketprice");
                // Read returns a new list, so this replaces the reference instead of filling the
                // cleared list. If the read throws, the catch swallows it and the cleared, empty
                // list stays in place.
                marketPriceList = priceReader.Read();
            }
            catch { }
        }

        private static void DownloadForexPrice()
        {
            try
            {
                PriceReader priceReader = new PriceReader(PriceProvider.KeyPriceAPIUrl + "currentforexprice");
                // Same replacement as the gold download: on failure forexPriceList stays as the
                // empty list left by LoadForexPriceInfo.
                forexPriceList = priceReader.Read();
            }
            catch { }
        }

        //保存实时行情信息UI.日K
        public static void SaveMarketPriceInfo()
        {
            // Any failure while serializing or saving is swallowed, so the caller gets no signal
            // that the file was not written.
            try
            {
                XmlManager doc = PriceWriter.Write(marketPriceList);
                // The pieces are joined by plain concatenation with no separators added, so any
                // separators must come from ClientProviderPath and sSkinPath.
                string sFile = Application.StartupPath + PublicLib.Path.ClientProviderPath + SkinHelp.sSkinPath + "quote_gold.xml";
                doc.Save(sFile);
            }
            catch { }
        }
        //保存外汇行情信息.日K
        public static void SaveForexPriceInfo()
        {
            try
            {
                XmlManager doc = PriceWriter.Write(forexPriceList);
                string sFile = Application.StartupPath + PublicLib.Path.ClientProviderPath + SkinHelp.sSkinPath + "quote_forex.xml";
                doc.Save(sFile);
            }
            catch { }
        }

        public static IintPtr _TopContainerIintPtr;
        public static IntPtr _TopContainerPtr;

        public static OtherCompositePublicElement CompositePublicElement;

        #region 合约视图 行情报价获取
        private static object _quoteLock = new object();

        //品种编码码表
        private static IDictionary<string, PublicLib.Struct.Goods> _goodsList;
        public static IDictionary<string, PublicLib.Struct.Goods> GoodsList
        {
            get { return _goodsList; }
            set { _goodsList = value; }
        }

        /// <summary>
        /// There are three outcomes. A key with a non-null value returns that Goods. A missing key,
        /// or a null GoodsList, throws and falls into the catch, which returns a new empty Goods. A
        /// key whose value is null returns null.
        /// </summary>
        public static PublicLib.Struct.Goods GetGoods(string code)
        {
            try
            {
                PublicLib.Struct.Goods cp = GoodsList[code];
                if (cp != null)
                    return cp;
            }
            catch
            {
                return new PublicLib.Struct.Goods();
            }
            return null;
        }

        //市场码表 原：队列
        private static Dictionary<string, PublicLib.Struct.Market> _markets = new Dictionary<string, Market>();
        private static object _marketLock = new object();

        public static string strErrNum = "";

        public static int _MaxKLINE = 3000;

        /// <summary>
        /// 列出市场品种 原：得到市场品种数
        /// </summary>
        /// <returns></returns>
        public static int GetMarketCount()
        {
            // Values.Count also counts entries whose value is null, such as placeholders or
            // markets cleared through SetMarket.
            if (_markets == null) { return 0; }
            return _markets.Values.Count;
        }

        /// <summary>
        /// 获得该市场下所有code 原：ListGoodsInMarket
        /// </summary>
        /// <returns></returns>
        public static List<string> GetMarketKeys()
        {
            if (null == _markets)
                return new List<string>();
            // The keys are copied into a new list, so the caller can change it without touching
            // _markets.
            List<string> keys = new List<string>(_markets.Keys);
            return keys;
        }

        /// <summary>
        /// 获取市场
        /// </summary>
        /// <param name="marketname"></param>
        /// <returns></returns>
        public static bool GetMarket(string marketName, out PublicLib.Struct.Market market)
        {
            lock (_marketLock)
            {
                market = null;
                // Returns false with market set to null when the name is absent or its stored
                // value is null.
                if (null == _markets)
                    return false;
                if (!_markets.ContainsKey(marketName))
                    return false;
                market = _markets[marketName];
                return null != market;
            }
        }

        /// <summary>
        /// 设置市场
        /// </summary>
        /// <param name="marketname"></param>
        /// <param name="market"></param>
        /// <returns></returns>
        public static bool SetMarket(string marketName, PublicLib.Struct.Market market)
        {
            lock (_marketLock)
            {
                if (null == _markets)
                    return false;
                // For an unknown name, AddMarket takes the same lock again, which a C# lock allows
                // on the same thread. It inserts the key and then calls back here, where the key
                // now exists.
                if (!_markets.ContainsKey(marketName))
                    return AddMarket(marketName, market);
                // Passing null keeps the key but empties its value. After that, GetMarket returns
                // false while GetMarketKeys still lists the name.
                if (null != market)
                {
                    _markets[marketName] = market;
                    MarketInit(marketName, market);
                }
                else
                    _markets[marketName] = null;
                return true;
            }
        }

        /// <summary>
        /// 增加市场
        /// </summary>
        /// <param name="marketname"></param>
        /// <param name="market"></param>
        /// <returns></returns>
        public static bool AddMarket(string marketName, PublicLib.Struct.Market market)
        {
            lock (_marketLock)
            {
                if (null == _markets)
                    return false;
                else if (_markets.ContainsKey(marketName))
                    return false;
                else
                {
                    // The null placeholder makes the nested SetMarket find the key and store the
                    // value, instead of calling AddMarket again. Example: AddMarket("X", m) adds
                    // ("X", null), then SetMarket stores m and runs MarketInit.
                    _markets.Add(marketName, null);
                    SetMarket(marketName, market);
                }
                return true;
            }
        }

        /// <summary>
        /// 初始化市场
        /// </summary>
        /// <param name="marketname"></param>
        /// <param name="market"></param>
        public static void MarketInit(string marketName, PublicLib.Struct.Market market)
        {
            lock (_marketLock)
            {
                // Under the shared market lock, only the market name is passed to a new local
                // StString; the market argument is not read here.
                StString st = new StString();
                st.AddString(marketName);
            }
        }
        #endregion


        /// <summary>
        /// 获得单个指数对象
        /// </summary>
        public static PublicLib.Q_Index GetQIndex(string sCode)
        {
            // 合约表中的合约，没有时为 null
            InstrumentObject item = PublicUnit.productCollection.Find(p => p.InstCode == sCode);
            // The index is null when the code is not in productCollection. Its marketname is empty
            // when GetMarket finds no quote.
            GoldMarket quote = GetMarket(sCode);
            return item == null ? null : new PublicLib.Q_Index { code = item.InstCode, name = item.InstName, marketname = quote == null ? "" : quote.MarketCode };
        }

        /// <summary>
        /// 原：GetQuote 
        /// 单合约对象
        /// </summary>
        public static PublicLib.GoldMarket GetMarket(string sCode)
        {
            // 行情链路收到的最新行情，没有时为下载的价格
            foreach (Quotation q in PublicUnit.allQuos)
                if (q.QuoInfo.InstCode == sCode)
                    return q as GoldMarket;
            // This fallback is reached only when no live quotation has the code. Gold prices are
            // searched before forex, the first match wins, and the result is null if neither list
            // holds the code.
            lock (_marketPriceLock)
                return marketPriceList.Concat(forexPriceList).FirstOrDefault(g => g.QuoInfo.InstCode == sCode);
        }
        private static object _indexLock = new object();
        //删除所有内存中的数据，重新初始化
        public static void ClearAndInitData()
        {
            // Reinitialisation is delegated entirely to Variety.InitData.
            Variety.InitData();//行情  
        }
        private static object _clearLock = new object();
    }
}
