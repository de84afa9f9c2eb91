/*
 * Runs the quote link: one socket to the market server, a send thread draining a request queue, a
 * receive thread reading frames and a handler thread passing each frame to CommonWorker. Run
 * starts the send and handler threads and the heartbeat timer once, then tries to connect; a
 * failure or a lost link arms hResetConnectTimer, which retries every six seconds and, on success,
 * stops itself and has QuoManager resend subscriptions. Connect creates a fresh SocketChannel and
 * receive thread for each connection, and a receive thread exits once its channel is no longer
 * m_quoLink. Each read stamps lastTickCount, which the heartbeat checks to detect a silent link.
 */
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
using CalroVel.Common;
using CalroVel.Domain.GoldTrade.QuoInfo;
using CalroVel.Engine.Component;

namespace CalroVel.Engine.GoldTrade.Service
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public static class QuoManagerService
    {
        private static SocketChannel m_quoLink;
        public static Thread m_quoSend;
        public static Thread m_quoReceive;
        public static Thread m_quoHandler;
        /// <summary>
        /// Received frames waiting for the handler thread; the queue object is also the monitor
        /// used to wait and pulse.
        /// </summary>
        private static readonly Queue m_qQuoBcMsg;
        private static bool m_bRecvQuoIsRun;
        private static bool m_bSendQuoIsRun;
        /// <summary>
        /// Outgoing requests; m_autoResetEventSend wakes the send thread after each enqueue.
        /// </summary>
        private static readonly MSQueue<QuoRequest> m_listSend;
        private static readonly AutoResetEvent m_autoResetEventSend;

        /// <summary>
        /// Counts heartbeat ticks and heartbeats queued; they are incremented only inside
        /// heartBeater.
        /// </summary>
        private static int hbCount;
        private static int hbSendcount;
        private static bool isFirstConnection;
        public static long lastTickCount;
        private static Timer hbStateTimer;
        private static readonly Timer hResetConnectTimer;
        private static readonly object mRsetConnectLock;
        private static bool isConnecting;
        private static readonly object heartBeaterLock;
        private static void QuoManagerService_resetConnect(object state)
        {
            // The flag is claimed under the lock, so overlapping timer callbacks and ReSetLink
            // cannot run two connects at once; heartBeater also skips its work while it is set.
            lock (mRsetConnectLock)
            {
                if (isConnecting)
                    return;
                isConnecting = true;
            }
            try
            {
                if (Connect())
                {
                    // An infinite due time stops retries; after a failed attempt the timer keeps
                    // firing every six seconds.
                    hResetConnectTimer.Change(Timeout.Infinite, 6000);
                    // 重连后重新发送全部订阅
                    QuoManager.ResetUpdate();
                }
            }
            finally
            {
                isConnecting = false;
            }
        }

        public static void AddRsp(object ob)
        {
            lock (m_qQuoBcMsg)
            {
                m_qQuoBcMsg.Enqueue(ob);
                // Pulse wakes one waiting handler thread.
                Monitor.Pulse(m_qQuoBcMsg);
            }
        }

        /// <summary>
        /// 把请求放入发送队列
        /// </summary>
        public static void AddReq(QuoRequest req)
        {
            m_listSend.enqueue(req);
            // One Set can stand for several enqueues, because the send thread drains the whole
            // queue on each wake.
            m_autoResetEventSend.Set();
        }

        private static void heartBeater(object stateInfo)
        {
            lock (heartBeaterLock)
            {
                if (isConnecting || m_quoLink == null || !m_quoLink.Connected)
                    return;
                hbCount++;
                // TickCount is in milliseconds; for example, a last read at 10,000 and a current
                // count of 40,000 give 30,000, which is compared with TIMEOUT_TIME.
                if (Environment.TickCount - lastTickCount > QuoConstant.TIMEOUT_TIME)
                {
                    LogHelper.GetLogger().WriteLog("行情链路超时，断开重连");
                    LinkLost();
                    return;
                }
                hbSendcount++;
                // The heartbeat uses id 0; its ConnectInfo reply is dropped by the receive thread
                // but still refreshes lastTickCount.
                AddReq(new QuoRequest(RequstType.ConnectInfo, 0, new byte[0]));
            }
        }

        public static int Run()
        {
            // Threads and the heartbeat timer start only when m_quoHandler is null; CloseServer
            // clears it, so Run after CloseServer starts new threads.
            if (m_quoHandler == null)
            {
                m_bRecvQuoIsRun = true;
                m_bSendQuoIsRun = true;
                m_quoSend = new Thread(quoSendThreadMethod) { IsBackground = true, Name = "quoSend" };
                m_quoHandler = new Thread(quoHandlerThreadMethod) { IsBackground = true, Name = "quoHandler" };
                m_quoSend.Start();
                m_quoHandler.Start();
                hbStateTimer = new Timer(new TimerCallback(heartBeater), null, QuoConstant.HEARTBEAT_TIME * 1000, QuoConstant.HEARTBEAT_TIME * 1000);
            }
            if (m_quoLink != null && m_quoLink.Connected)
                return (int)LinkState.Connected;
            // The product-list query is sent on the first connect that succeeds, even when that
            // connect comes from the retry timer after this attempt fails.
            isFirstConnection = true;
            if (Connect())
                return (int)LinkState.Connected;
            hResetConnectTimer.Change(6000, 6000);
            return (int)LinkState.Failed;
        }

        private static bool Connect()
        {
            ServerInfo server = ConfigHelper.GetServerInfo(ServerType.GOLDMARKET_SERVER);
            SocketChannel link = new SocketChannel { Host = server.Host, Port = server.Port, ProxyInfo = server.ProxyInfo, MessageMapper = new QuoMessageMapper() };
            try
            {
                link.Connect();
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger().WriteLog("行情服务器 " + server.Host + ":" + server.Port + " 连接失败: " + ex.Message);
                return false;
            }
            // The link is published only after Connect succeeds, so a failed attempt leaves
            // m_quoLink as it was.
            m_quoLink = link;
            QuoGlobal.guoSocketChannel = link;
            lastTickCount = Environment.TickCount;
            LogHelper.GetLogger().WriteLog("行情服务器 " + server.Host + ":" + server.Port + " 已连接");
            // Each connection gets its own receive thread, bound to this channel.
            m_quoReceive = new Thread(quoRecvThreadMethod) { IsBackground = true, Name = "quoReceive" };
            m_quoReceive.Start();
            if (isFirstConnection)
            {
                isFirstConnection = false;
                AddReq(new QuoRequest(RequstType.MarketProductListQuery, 0, new byte[0]));
            }
            return true;
        }

        private static void LinkLost()
        {
            SocketChannel link = m_quoLink;
            // Clearing the field before Close makes the send loop stop, and the old receive thread
            // sees a different channel and exits without calling LinkLost again.
            m_quoLink = null;
            if (link != null)
                link.Close();
            // CloseServer clears the run flag before calling this, so shutdown does not arm the
            // reconnect timer.
            if (m_bRecvQuoIsRun)
                hResetConnectTimer.Change(6000, 6000);
        }

        public static void CloseServer()
        {
            m_bRecvQuoIsRun = false;
            m_bSendQuoIsRun = false;
            hResetConnectTimer.Change(Timeout.Infinite, 6000);
            if (hbStateTimer != null)
                hbStateTimer.Dispose();
            hbStateTimer = null;
            // Waking both waits lets the send and handler threads see the cleared flags and exit.
            m_autoResetEventSend.Set();
            lock (m_qQuoBcMsg)
                Monitor.PulseAll(m_qQuoBcMsg);
            LinkLost();
            m_quoHandler = null;
        }

        private static void quoSendThreadMethod()
        {
            while (m_bSendQuoIsRun)
            {
                m_autoResetEventSend.WaitOne();
                QuoRequest req = null;
                // The queue is drained only while a link exists; requests left in it wait for the
                // next Set after a reconnect.
                while (m_bSendQuoIsRun && m_quoLink != null && m_listSend.deque(ref req))
                {
                    try
                    {
                        m_quoLink.Write(req.FormateValue);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.GetLogger().WriteLog("行情请求发送失败: " + ex.Message);
                        // After LinkLost, m_quoLink is null, so the inner loop ends at its next
                        // check.
                        LinkLost();
                    }
                }
            }
        }

        private static void quoRecvThreadMethod()
        {
            SocketChannel channel = m_quoLink;
            try
            {
                while (m_bRecvQuoIsRun && channel == m_quoLink)
                {
                    byte[] bytes = channel.Read();
                    lastTickCount = Environment.TickCount;
                    // The first byte is the message type; ConnectInfo frames are heartbeat replies
                    // and are not handed on.
                    if (bytes[0] != (byte)RequstType.ConnectInfo)
                        AddRsp(bytes);
                }
            }
            catch (Exception ex)
            {
                // Only a failure on the current channel counts as a lost link; a channel already
                // replaced or closed fails silently.
                if (channel == m_quoLink)
                {
                    LogHelper.GetLogger().WriteLog("行情链路断开: " + ex.Message);
                    LinkLost();
                }
            }
        }

        private static void quoHandlerThreadMethod()
        {
            while (m_bRecvQuoIsRun)
            {
                object ob;
                lock (m_qQuoBcMsg)
                {
                    while (m_qQuoBcMsg.Count == 0 && m_bRecvQuoIsRun)
                        Monitor.Wait(m_qQuoBcMsg);
                    // An empty queue here means CloseServer woke the thread, so it ends.
                    if (m_qQuoBcMsg.Count == 0)
                        return;
                    ob = m_qQuoBcMsg.Dequeue();
                }
                try
                {
                    CommonWorker.Intance.UIAsyncDataProcess(ob);
                }
                catch (Exception ex)
                {
                    // Errors are logged so that one bad frame does not stop the handler thread.
                    LogHelper.GetLogger().WriteLog("行情处理失败: " + ex);
                }
            }
        }

        public static void ReSetLink()
        {
            // LinkLost arms the retry timer, and a connect is then also tried at once.
            LinkLost();
            QuoManagerService_resetConnect(null);
        }

        public static event EventHandler SystemBusyEvent;

        static QuoManagerService()
        {
            m_autoResetEventSend = new AutoResetEvent(false);
            // 1000 is only the initial capacity; the queue grows beyond it.
            m_qQuoBcMsg = new Queue(1000);
            m_listSend = new MSQueue<QuoRequest>();
            hbCount = 0;
            hbSendcount = 0;
            isFirstConnection = false;
            lastTickCount = 0L;
            hbStateTimer = null;
            // An infinite due time keeps the reconnect timer from firing until Change is called with a
            // real due time. The 6000 ms period then repeats the callback every six seconds until
            // it is stopped.
            hResetConnectTimer = new Timer(new TimerCallback(QuoManagerService_resetConnect), null, Timeout.Infinite, 6000);
            mRsetConnectLock = new object();
            isConnecting = false;
            heartBeaterLock = new object();
        }
    }
}
