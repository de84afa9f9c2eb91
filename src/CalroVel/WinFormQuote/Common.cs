using CalroVel.Engine.GoldTrade.Service;
using PublicLib;

namespace CalroVel.WinFormQuote
{
    /// <summary>
    /// 容器的消息分发和日志
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// 分发后台收到的消息
        /// </summary>
        public static void ReceiveMessage(object message)
        {
            // The message must be a byte array; any other type throws InvalidCastException.
            QuoManager.SetRefresh((byte[])message);
        }

        /// <summary>
        /// 写日志
        /// </summary>
        public static void Logout(string message)
        {
            LogHelper.GetLogger().WriteLog(message);
        }
    }
}
