using System.Runtime.InteropServices;

namespace PublicLib
{
    /// <summary>
    /// 日线结构
    /// 以下数据结构文件为周期文件数据存储格式，针对不同的年限(3年、5年、8年、10年)
    /// 周期,0x10开首文件比较长，日线(1)、周线(8)、月线(9)、年线(10)
    /// 周期,0x13开首文件比较短，5分钟(3)、30分钟(6)、小时线(5)、季线(11)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct qDayLine
    {
        /// <summary>
        /// Pack = 1 gives 8 + 5*8 + 8 + 8 = 64 bytes per bar. Stored bars are read at this stride,
        /// so the field order and types must stay as they are.
        /// </summary>
        public static readonly int size = Marshal.SizeOf(typeof(qDayLine));

        public long date;    //日期 

        public double PrevClose;		//前收盘  
        public double OpenPrice;		//开盘价
        public double HighPrice;		//最高价
        public double LowPrice;		//最低价
        public double ClosePrice;		//收盘价

        public long Volume;		//成交量

        public double Amount;	//成交金额
    }
}
