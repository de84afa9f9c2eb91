/*
 * Declares the enums and plain data structs for requests, replies, chart periods and line kinds;
 * apart from the one-method interface, nothing here has behaviour. Each request struct's hex
 * suffix equals a RequstType value: 0x13 is 19 KLineData, 0x15 is 21 HistoryMinuteQuery, 0x21 is
 * 33 DetailSUBSCRIBE and 0x24 is 36 MinuteKlineSubscribe.
 */
using PublicLib.Struct;

namespace PublicLib
{
    public interface intf
    {
        void GetList();
    }

    /// <summary>
    /// Numbered 0 to 8 on its own scale: _日线 is 0 here while CycleType.日线 is 9, so a plain cast
    /// between the two enums changes meaning.
    /// </summary>
    public enum QDayDataCircleType
    {
        _日线 = 0,
        _周线 = 1,
        _月线 = 2,
        _年线 = 3,
        _5分钟线 = 4,
        _15分钟线 = 5,
        _30分钟线 = 6,
        _60分钟线 = 7,
        _120分钟线 = 8,
    }

    /// <summary>
    /// Values are sparse, with gaps such as 3, 110 to 199 and 202 to 206, so casting an arbitrary
    /// int can give an unnamed value.
    /// </summary>
    public enum enumLineType
    {
        LINETYPE_DEFAULT = 0,
        LINETYPE_VOLSTICK = 1,
        LINETYPE_STICK = 2,
        LINETYPE_POINTDOT = 4,
        LINETYPE_LINESTICK = 5,
        LINETYPE_CROSSDOT = 6,
        LINETYPE_DOTLINE = 7,
        LINETYPE_COLORSTICK = 107,
        LINETYPE_STICK2D = 108,
        LINETYPE_NOT_SHOW_VALUE = 109,
        LINETYPE_DRAWTEXT = 200,
        LINETYPE_RECT = 201,
        LINETYPE_FILLRGN = 207,
        LINETYPE_DRAWLINE = 208,
        LINETYPE_DRAWLINE_EXPAND = 209,
        LINETYPE_PERCENTBAR = 210,
        LINETYPE_STICKLINE = 211,
        LINETYPE_STRIP = 212,
        LINETYPE_PARTLINE = 213,
        LINETYPE_DRAWRECT_ABS = 214,
        LINETYPE_DRAWRECT_REL = 215,
        LINETYPE_DRAWTEXT_ABS = 216,
        LINETYPE_DRAWTEXT_REL = 217,
        LINETYPE_HORLINE = 218,
        LINETYPE_VERLINE = 219,
        LINETYPE_POLYLINE = 220,
    }


    #region 请求结构体定义

    /// <summary>
    /// 专门为了级联阴阳k线而设计的结构体
    /// </summary>
    public struct Requst_0x13
    {
        public string sCode;
        public CycleType cycle;
        public int iDownLoadTag;
    }
    /// <summary>
    /// 使用在读取本地交易分钟数据
    /// </summary>
    public struct Requst_0x15
    {
        public string sCode;
        public int iTradeTime;
        public int iStep;
    }

    /// <summary>
    /// 批量读取五档实时数据
    /// </summary>
    public struct Requst_0x21
    {
        public string[] scode;
        public short[] FieldIndexes;
    }

    public struct Requst_0x24
    {
        public string sCode;
        public CycleType cycle;
    }
    #endregion

    #region 返回结构体定义
    /// <summary>
    /// A default value has a null HistoryMinutes array and IsDataValid false.
    /// </summary>
    public struct StructReturnHistoryMinute
    {
        public Q_minBase[] HistoryMinutes;
        public bool IsDataValid;
    }
   /// <summary> 
   /// 基本单位枚举 
   /// </summary> 
   public enum Unit 
{ 
           g = 0, 
           kg = 1 
   }; 
    #endregion
}

namespace PublicLib.Struct
{
    /// <summary>
    /// Many members alias one byte value; for example, Day, CT0_1Day, 日线, DAY and Daily all equal
    /// 9. Parsing any alias gives 9, but converting 9 back to text may produce any of those names.
    /// No member has a value from 10 to 15.
    /// </summary>
    public enum CycleType : byte
    {
        Mins1 = 1,
        Mins5 = 2,
        Mins15 = 3,
        Mins30 = 4,
        Mins60 = 5,
        Mins120 = 6,
        Mins240 = 7,
        Mins480 = 8,
        Day = 9,
        Week = 16,
        Month = 17,
        Season = 18,
        Year = 19,
        Minute = 20,
        CT_UnKnown = 0,
        CT_TICK = Minute,
        CT0_1Day = Day,
        分时 = Minute,
        日线 = Day,
        周线 = Week,
        月线 = Month,
        年线 = Year,
        分钟60 = Mins60,
        分钟30 = Mins30,
        分钟15 = Mins15,
        分钟5 = Mins5,
        分钟1 = Mins1,
        MIN_5 = Mins5,
        DAY = Day,
        Minute1 = Mins1,
        Minute3 = 21,
        Minute5 = Mins5,
        Minute15 = Mins15,
        Minute30 = Mins30,
        Minute60 = Mins60,
        Minute120 = Mins120,
        Daily = Day,
        FenShi = Minute,
        M1 = Mins1,
        M5 = Mins5,
        M15 = Mins15,
        M30 = Mins30,
    }

    /// <summary>
    /// Byte values are sparse: 16 to 21, then 33, 34, 36 and 37.
    /// </summary>
    public enum RequstType : byte
    {
        CheckCodeQuery = 16,
        ConnectInfo = 17,
        InitSystem = 18,
        KLineData = 19,
        MarketProductListQuery = 20,
        HistoryMinuteQuery = 21,
        DetailSUBSCRIBE = 33,
        cancelSUBSCRIBE = 34,
        MinuteKlineSubscribe = 36,
        SystemInforQuery = 37,
    }
}
