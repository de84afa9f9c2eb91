/*
 * Quote data types. Quotation pairs instrument info with received market data. GoldMarket adds
 * depth and static data, from which FillPrices copies prices into both, widening floats through
 * decimal. The file also defines the market state, the menu class and the contract record.
 */
namespace PublicLib
{
    /// <summary>
    /// 一个合约的行情：基本信息和收到的行情数据
    /// </summary>
    public class Quotation
    {
        public QuoInfo QuoInfo { get; set; }

        public RecvRtnMarketData RecvRtnMarketData { get; set; }
    }

    public class QuoInfo
    {
        public string InstCode { get; set; }
        public string InstName { get; set; }
        public EnumMarketState MarketState { get; set; }
        /// <summary>最高价</summary>
        public double dbZGJ { get; set; }
        /// <summary>最低价</summary>
        public double dbZDJ { get; set; }
        /// <summary>昨收价</summary>
        public double dbSJZSP { get; set; }
        /// <summary>最新价</summary>
        public double dbSXJ { get; set; }
    }

    public class RecvRtnMarketData
    {
        public double ClosePrice { get; set; }
        public double HighestPrice { get; set; }
        public double LowestPrice { get; set; }
        public double LastPrice { get; set; }
        public decimal UpperLimitPrice { get; set; }
        public decimal LowerLimitPrice { get; set; }
    }

    /// <summary>
    /// 合约行情，带五档实时数据和静态数据
    /// </summary>
    public class GoldMarket : Quotation
    {
        /// <summary>
        /// FillPrices and the price properties below read these two directly, so set them before
        /// calling any of those.
        /// </summary>
        public Q_NowBase NowBase;
        public Q_NowStatic NowStatic;

        public string MarketCode { get; set; }

        /// <summary>图表要显示的指数，最后一个是当前的</summary>
        public System.Collections.Generic.List<Q_Index> listIndex = new System.Collections.Generic.List<Q_Index>();

        /// <summary>
        /// CurPrice and LastPrice both return NowBase.LastPrice as an unwidened float.
        /// </summary>
        public float CurPrice
        {
            get { return NowBase.LastPrice; }
        }

        public float LastPrice
        {
            get { return NowBase.LastPrice; }
        }

        /// <summary>
        /// 由五档和静态数据填出 QuoInfo、RecvRtnMarketData 的价格（两者都已建立）
        /// </summary>
        public void FillPrices()
        {
            // Each chained assignment stores the widened value in RecvRtnMarketData and the same
            // double in QuoInfo.
            QuoInfo.dbZGJ = RecvRtnMarketData.HighestPrice = Widen(NowBase.HighPrice);
            QuoInfo.dbZDJ = RecvRtnMarketData.LowestPrice = Widen(NowBase.LowPrice);
            QuoInfo.dbSXJ = RecvRtnMarketData.LastPrice = Widen(NowBase.LastPrice);
            QuoInfo.dbSJZSP = RecvRtnMarketData.ClosePrice = Widen(NowStatic.PrevClose);
            // Limits go straight from float to decimal, keeping up to seven significant digits,
            // e.g. 410.5f gives 410.5; they are not copied into QuoInfo.
            RecvRtnMarketData.UpperLimitPrice = (decimal)NowStatic.LimitUpPrice;
            RecvRtnMarketData.LowerLimitPrice = (decimal)NowStatic.LimitDownPrice;
        }

        /// <summary>
        /// 单精度价格按其十进制写法转成双精度（0.6459f 得 0.6459，不是 0.645900011062622）
        /// </summary>
        private static double Widen(float price)
        {
            // Float to decimal rounds to seven significant digits, which removes binary noise,
            // then converts to the nearest double; a NaN or infinite price throws
            // OverflowException.
            return (double)(decimal)price;
        }

        /// <summary>合约的中文名</summary>
        public string GetCnName()
        {
            return QuoInfo.InstName;
        }

        /// <summary>
        /// LowerLimit and UpLimit return the raw floats from NowStatic, not the decimal copies in
        /// RecvRtnMarketData.
        /// </summary>
        public float LowerLimit
        {
            get { return NowStatic.LimitDownPrice; }
        }

        public float UpLimit
        {
            get { return NowStatic.LimitUpPrice; }
        }
    }

    /// <summary>
    /// Byte-sized values: Open 0, Trade 1, Close 2.
    /// </summary>
    public enum EnumMarketState : byte
    {
        Open,
        Trade,
        Close
    }

    /// <summary>
    /// Values 0 to 3 in declaration order; PublicUnit.m_MenuState starts at 行情.
    /// </summary>
    public enum InstumentClass
    {
        持仓查询,
        设置,
        行情,
        范围合约
    }

    /// <summary>
    /// 合约
    /// </summary>
    public class InstrumentObject
    {
        public string InstCode { get; set; }
        public string InstName { get; set; }
        public string Visibale { get; set; }
        public InstumentClass InstClass { get; set; }
        public string Sctype { get; set; }
        public string SType { get; set; }
        public double dbZGJ { get; set; }
        public double dbZDJ { get; set; }
        public string ztstate { get; set; }
        public double dw { get; set; }
    }
}
