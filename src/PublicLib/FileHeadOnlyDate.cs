/*
 * Defines a byte-packed file header holding a single int date, with its marshalled size cached in
 * size.
 */
using System.Runtime.InteropServices;

namespace PublicLib
{
    /// <summary>
    ///  该结构为0x10的文件头
    ///  作用:只包括一个数据，时间戳
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FileHeadOnlyDate
    {
        public static readonly int size = Marshal.SizeOf(typeof(FileHeadOnlyDate));
        public int iDate;	//定义成int，长度18字节的倍数，针对日线和周期线

    }
}
