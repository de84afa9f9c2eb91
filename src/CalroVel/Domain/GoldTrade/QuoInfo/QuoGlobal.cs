/*
 * Holds process-wide state for the gold quote market view: the socket channel, application path,
 * display font, colors and row height, placeholder text for missing values, a market table and the
 * current message sequence. The static constructor fills these once, before the class is first
 * used, from loader methods of this partial class.
 */
using CalroVel.Net;
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;

namespace CalroVel.Domain.GoldTrade.QuoInfo
{
    /// <summary>
    /// 全局变量信息
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public static partial class QuoGlobal
    {
        /// <summary>
        /// The static constructor does not assign this, so it stays null until something else sets
        /// it.
        /// </summary>
        public static SocketChannel guoSocketChannel;
        public static string LOCAL_APP_PATH;

        #region 行情显示设置
        public static Font quoMarketFont;
        public static Color quoMarketBackColor;
        public static Color quoMarketNormalColor;
        public static Color quoMarketUpColor;
        public static Color quoMarketDownColor;
        public static Color quoMarketProdColor;
        public static int quoMarketHeight;
        public static string quoMarketNullValue;
        #endregion

        public static Hashtable QuoGoldMarket;

        /// <summary>
        /// 当前使用的消息序列
        /// </summary>
        public static Int16 quoMsgSeq;

        /// <summary>
        /// InitializeMarket and ApplyMarketSettings run first, so anything they store in the fields
        /// assigned below is overwritten by the later assignments.
        /// </summary>
        static QuoGlobal()
        {
            QuoGlobal.InitializeMarket();
            QuoGlobal.ApplyMarketSettings();
            QuoGlobal.LOCAL_APP_PATH = QuoGlobal.LoadAppPath() as string;
            QuoGlobal.quoMarketFont = (QuoGlobal.LoadMarketFont() as Font);
            QuoGlobal.quoMarketBackColor = QuoGlobal.LoadMarketBackColor();
            QuoGlobal.quoMarketNormalColor = QuoGlobal.LoadMarketDefaultColor();
            QuoGlobal.quoMarketUpColor = QuoGlobal.LoadMarketUpColor();
            QuoGlobal.quoMarketDownColor = QuoGlobal.LoadMarketDownColor();
            // The product color uses the same loader as the normal color.
            QuoGlobal.quoMarketProdColor = QuoGlobal.LoadMarketDefaultColor();
            QuoGlobal.quoMarketHeight = 20;
            QuoGlobal.quoMarketNullValue = QuoGlobal.LoadMarketNullValue(6698) as string;
            // The table is replaced with an empty one after the two setup calls, so any entries
            // they added are discarded.
            QuoGlobal.QuoGoldMarket = new Hashtable();
            QuoGlobal.quoMsgSeq = 0;
        }
    }
}
