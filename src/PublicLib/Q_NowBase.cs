using System.Runtime.InteropServices;

namespace PublicLib
{
    /// <summary>
    /// 实时数据(定长 4Byte*25)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Q_NowBase
    {
        /// <summary>
        /// The default value, with every price and volume 0. A zero price here means no value was
        /// set, not a real quote.
        /// </summary>
        public static readonly Q_NowBase Empty;
        /// <summary>
        /// 最高价
        /// </summary>
        public float HighPrice;
        /// <summary>
        /// 最低价
        /// </summary>
        public float LowPrice;
        /// <summary>
        /// 最新价
        /// </summary>
        public float LastPrice;
        /// <summary>
        /// 成交量
        /// </summary>
        public float Volume;
        /// <summary>
        /// 成交额
        /// </summary>
        public float Amount;

        /// <summary>
        /// 买1
        /// </summary>
        public float BuyPrice1;
        /// <summary>
        /// 买2
        /// </summary>
        public float BuyPrice2;
        /// <summary>
        /// 买3
        /// </summary>
        public float BuyPrice3;
        /// <summary>
        /// 买4
        /// </summary>
        public float BuyPrice4;
        /// <summary>
        /// 买5
        /// </summary>
        public float BuyPrice5;
        /// <summary>
        /// 买量1
        /// </summary>
        public float BuyVolume1;
        /// <summary>
        /// 买量2
        /// </summary>
        public float BuyVolume2;
        /// <summary>
        /// 买量3
        /// </summary>
        public float BuyVolume3;
        /// <summary>
        /// 买量4
        /// </summary>
        public float BuyVolume4;
        /// <summary>
        /// 买量5
        /// </summary>
        public float BuyVolume5;
        /// <summary>
        /// 卖1
        /// </summary>
        public float SellPrice1;
        /// <summary>
        /// 卖2
        /// </summary>
        public float SellPrice2;
        /// <summary>
        /// 卖3
        /// </summary>
        public float SellPrice3;
        /// <summary>
        /// 卖4
        /// </summary>
        public float SellPrice4;
        /// <summary>
        /// 卖5
        /// </summary>
        public float SellPrice5;
        /// <summary>
        /// 卖量1
        /// </summary>
        public float SellVolume1;
        /// <summary>
        /// 卖量2
        /// </summary>
        public float SellVolume2;
        /// <summary>
        /// 卖量3
        /// </summary>
        public float SellVolume3;
        /// <summary>
        /// 卖量4
        /// </summary>
        public float SellVolume4;
        /// <summary>
        /// 卖量5
        /// </summary>
        public float SellVolume5;
    }

    /// <summary>
    /// 即时数据
    /// 主要用来计算报价表的元素
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Q_NowCompute
    {
        /// <summary>
        /// All change figures are 0 by default, so a zero change cannot be told apart from an
        /// uncomputed one.
        /// </summary>
        public static readonly Q_NowCompute Empty;
        /// <summary>
        /// 涨跌值
        /// </summary>
        public float ChangeValue;
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public float ChangePercent;
        /// <summary>
        /// 振幅
        /// </summary>
        public float Amplitude;
    }

    /// <summary>
    /// 实时静态数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Q_NowStatic
    {
        /// <summary>
        /// All four prices are 0 by default. Anything dividing by PrevClose must check for this
        /// zero first.
        /// </summary>
        public static readonly Q_NowStatic Empty;
        /// <summary>
        /// 昨收价
        /// </summary>
        public float PrevClose;
        /// <summary>
        /// 今开价
        /// </summary>
        public float OpenPrice;
        /// <summary>
        /// 涨停价
        /// </summary>
        public float LimitUpPrice;
        /// <summary>
        /// 跌停价
        /// </summary>
        public float LimitDownPrice;
    }
}
