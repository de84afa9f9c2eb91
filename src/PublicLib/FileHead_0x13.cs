/*
 * Describes a byte-packed file header made of an int update date, an int record count, and long
 * start and end times.
 */
using System.Runtime.InteropServices;

namespace PublicLib
{
    /// <summary>
    /// 为0x13的文件头
    /// 作用:包含时间戳和数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FileHead_0x13
    {
        /// <summary>
        /// Pack = 1 leaves no padding, so size is 4 + 4 + 8 + 8 = 24 bytes.
        /// </summary>
        public static readonly int size = Marshal.SizeOf(typeof(FileHead_0x13));
        public int iUpdateDate;				// 定义成int，长度18字节的倍数，针对日线和周期线
        public int iCount;						// 记录数
        public long lStartTime;					// 文件开始时间
        public long lEndTime;					// 文件结束时间
    }
}
