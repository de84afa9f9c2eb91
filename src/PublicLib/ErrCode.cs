namespace PublicLib
{
    /// <summary>
    /// 错误码和（函数）返回值
    /// </summary>
    public static class ErrCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        public const int Success = 0;

        /// <summary>
        /// 真
        /// </summary>
        public const int Ok = 1;

        /// <summary>
        /// 失败
        /// </summary>
        public const int Fail = -1;

    }
}
