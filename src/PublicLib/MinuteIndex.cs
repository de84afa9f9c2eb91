/*
 * Describes a byte-packed record of four int trade-time fields, with its marshalled size cached in
 * size.
 */
using System.Runtime.InteropServices;

namespace PublicLib
{
    /// <summary>
    /// 分时指数结构
    /// 作用:保存前端探测数据的结构
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MinuteIndex
    {
        /// <summary>
        /// Four ints with no padding give 16 bytes.
        /// </summary>
        public static readonly int size = Marshal.SizeOf(typeof(MinuteIndex));
        public int iTradeTime;				//成交时间
        public int iTradeTimeFront1;		//成交时间
        public int iTradeTimeFront2;		//成交时间
        public int iTradeTimeFront3;		//成交时间
    }
}
