using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using CalroVel.Net;
using PublicLib;
using PublicLib.Bll;
using PublicLib.Struct;
using PublicLib.Struct.QuoEnum;
using System.Reflection;
using QuoMessages;

namespace CalroVel.Engine.GoldTrade.Service
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public static class QuoManagerService
    {
        private static SocketChannel m_quoLink;
        public static Thread m_quoSend;
        public static Thread m_quoReceive;
        public static Thread m_quoHandler;
        private static readonly Queue m_qQuoBcMsg;
        private static bool m_bRecvQuoIsRun;
        private static bool m_bSendQuoIsRun;
        private static readonly MSQueue<QuoRequest> m_listSend;
        private static readonly AutoResetEvent m_autoResetEventSend;

        private static int hbCount;
        private static int hbSendcount;
        private static bool isFirstConnection;
        /// <summary>
        /// Starts at 0 and is public, so other classes can read or overwrite it.
        /// </summary>
        public static long lastTickCount;
        private static Timer hbStateTimer;
        private static readonly Timer hResetConnectTimer;
        private static readonly object mRsetConnectLock;
        private static bool isConnecting;
        private static readonly object heartBeaterLock;
        private static void QuoManagerService_resetConnect(object state)
        {
        }

        public static void AddRsp(object ob)
        {
        }

        private static void heartBeater(object stateInfo)
        {
        }

        public static int Run()
        {
            return 0;
        }

        public static void CloseServer()
        {
        }

        private static void quoSendThreadMethod()
        {
        }

        private static void quoRecvThreadMethod()
        {
        }

        private static void quoHandlerThreadMethod()
        {
        }

        public static void ReSetLink()
        {
        }

        public static event EventHandler SystemBusyEvent;

        /// <summary>
        /// Runs once, before the first static member of QuoManagerService is used, so the queues,
        /// event and locks exist before any thread or timer starts.
        /// </summary>
        static QuoManagerService()
        {
            // Created unsignaled, so a thread waiting on it blocks until Set is called. Each Set
            // releases only one waiter and then resets.
            m_autoResetEventSend = new AutoResetEvent(false);
            // 1000 is only the initial capacity. A non-generic Queue grows past it and is not
            // synchronized, so concurrent access needs outside locking.
            m_qQuoBcMsg = new Queue(1000);
            m_listSend = new MSQueue<QuoRequest>();
            hbCount = 0;
            hbSendcount = 0;
            isFirstConnection = false;
            lastTickCount = 0L;
            hbStateTimer = null;
            // A due time of -1 keeps the reconnect timer from firing until Change is called with a
            // real due time. The 6000 ms period then repeats the callback every six seconds until
            // it is stopped.
            hResetConnectTimer = new Timer(new TimerCallback(QuoManagerService_resetConnect), null, -1, 6000);
            mRsetConnectLock = new object();
            isConnecting = false;
            heartBeaterLock = new object();
        }
    }
}
