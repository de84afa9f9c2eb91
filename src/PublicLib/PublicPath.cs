/*
 * Config folder name with a separator at each end, e.g. \config\ on Windows.
 */
namespace PublicLib
{
    /// <summary>
    /// 程序目录下的文件夹，前后都带分隔符，便于直接拼接
    /// </summary>
    public static class Path
    {
        public static readonly string ClientProviderPath = System.IO.Path.DirectorySeparatorChar + "config" + System.IO.Path.DirectorySeparatorChar;
    }
}
