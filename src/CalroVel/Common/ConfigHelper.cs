/*
 * Resolves a host and port for each ServerType from config\servers.ini under the application's
 * base directory and caches the results per type behind a lock. It also holds process-wide
 * settings such as the quote panel side, the login and start flags, and the default MAC and PIN
 * flags. The static constructor creates the cache and sets BIsLogin to false and BIsStart to true
 * before any member is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroVel.Engine.GoldTrade.Message.Trade;
using CalroVel.Domain.GoldTrade;
using CalroVel.Common;

using CalroVel.Net;

namespace CalroVel.Common
{
    /// <summary>
    /// 配置文件的帮助类
    /// </summary>
    public static class ConfigHelper
    {
        /// <summary>
        /// Filled lazily by GetServerInfo, so the file lookup for a given type runs once. Every
        /// later caller for that type gets the same stored ServerInfo instance.
        /// </summary>
        private static readonly Dictionary<ServerType, ServerInfo> ServerInfoDic;

        static ConfigHelper()
        {
            ServerInfoDic = new Dictionary<ServerType, ServerInfo>();
            BIsLogin = false;
            BIsStart = true;
        }

        /// <summary>
        /// 将行情面板放置于左侧
        /// </summary>
        public static bool IsQuotePanelLeft { get; set; }


        /// <summary>
        /// 根据ServerType获取相应的ServerInfo
        /// </summary>
        /// <returns></returns>
        public static ServerInfo GetServerInfo(ServerType type)
        {
            // The lock covers both the key check and the insert, so two threads asking for the
            // same type cannot both read the file and store different instances.
            lock (ServerInfoDic)
            {
                if (!ServerInfoDic.ContainsKey(type))
                {
                    // config\servers.ini 中的一行 GOLDMARKET_SERVER=主机:端口，没有时为本机和默认端口
                    ServerInfo info = new ServerInfo { Host = "127.0.0.1", Port = Session.SessionState.DefaultPort.ToString() };
                    string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "servers.ini");
                    // A missing file yields no lines, so the local host and default port stand.
                    foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                    {
                        string[] kv = line.Split('=');
                        // A line is skipped unless it splits on '=' into exactly two parts. The
                        // key must equal the enum name after trimming, and a later matching line
                        // overwrites an earlier one.
                        if (kv.Length == 2 && kv[0].Trim() == type.ToString())
                        {
                            info.Host = kv[1].Split(':')[0].Trim();
                            // The value must contain a colon, or index [1] throws
                            // IndexOutOfRangeException and nothing is cached for the type; for a
                            // value ending in ":9000", Port becomes "9000".
                            info.Port = kv[1].Split(':')[1].Trim();
                        }
                    }
                    ServerInfoDic[type] = info;
                }
                return ServerInfoDic[type];
            }
        }

      

        /// <summary>
        /// 默认的MAC标志
        /// </summary>
        public static SyMacFlag DefaultSyMacFlag { get; set; }

        /// <summary>
        /// 是否已登录
        /// </summary>
        public static bool BIsLogin { get; set; }

        /// <summary>
        /// 是否已启动
        /// </summary>
        public static bool BIsStart { get; set; }

        /// <summary>
        /// 设置默认的组密钥序列值
        /// </summary>
        public static SyPinFlag DefaultSyPinFlag { get; set; }
    }
}
