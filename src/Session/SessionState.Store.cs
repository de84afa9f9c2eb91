/*
 * Two session helpers with fixed or pass-through results: the login time is DateTime.MinValue, and
 * a port comes back boxed as given.
 */
namespace Session
{
    using System;

    internal partial class SessionState
    {
        /// <summary>
        /// 尚未登录时没有登录时间
        /// </summary>
        private static DateTime ReadLoginTime()
        {
            return DateTime.MinValue;
        }

        private static object ResolvePort(int port)
        {
            return port;
        }
    }
}
