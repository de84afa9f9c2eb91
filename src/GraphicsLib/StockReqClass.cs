using System;
using System.Collections.Generic;
using System.Threading;
using CalroVel.Engine.GoldTrade.Service;
using PublicLib;
using PublicLib.hislib;
using PublicLib.Struct;

namespace GraphicsLib
{
    /// <summary>
    /// 图表的历史数据：经行情链路请求K线（RequstType.KLineData），按代码和地址缓存
    /// </summary>
    public class StockReqClass : IintPtr
    {
        public static readonly StockReqClass Instance = new StockReqClass();

        private readonly Dictionary<string, List<q_dayBase>> cache = new Dictionary<string, List<q_dayBase>>();
        private readonly object requestLock = new object();
        private readonly AutoResetEvent replied = new AutoResetEvent(false);
        private CycleData reply;

        /// <summary>
        /// 代码在地址（周期）上的K线；使用缓存时有缓存就不再请求；链路 5 秒内没有应答时为空表
        /// </summary>
        public List<q_dayBase> GetBars(string code, string address, 使用缓存模式 mode)
        {
            string key = code + "|" + address;
            lock (requestLock)
            {
                if (mode == 使用缓存模式.使用 && cache.ContainsKey(key))
                    return cache[key];
                int id = Data.SubscribeId;
                reply = new CycleData { listDay = new List<q_dayBase>() };
                replied.Reset();
                QuoManager.AddReq(new DataUpdate { bdataType = RequstType.KLineData, iSubscribeId = id, Control = this, ob = new Requst_0x13 { sCode = code, cycle = StockAdress.ToCycle(address), iDownLoadTag = 0 } });
                replied.WaitOne(5000);
                QuoManager.DeleteReq(id);
                cache[key] = reply.listDay;
                return reply.listDay;
            }
        }

        public void LoadQData(ref Q_Index index, string address, string code, CycleType cycle, Action<List<q_dayBase>, Q_Index> callback)
        {
            if (index == null)
                index = new Q_Index { code = code };
            callback(GetBars(code, address, 使用缓存模式.不使用), index);
        }

        public void KLineBuxi(Q_Index index, 使用缓存模式 mode, bool append, string address, string code, CycleType cycle, Action<List<q_dayBase>, Q_Index, CycleType, int> callback)
        {
            callback(GetBars(code, address, mode), index, cycle, 0);
        }

        public void KLineMinuteBuxi(Q_Index index, 使用缓存模式 mode, bool append, string address, string code, CycleType cycle, Action<List<q_dayBase>, Q_Index, CycleType, int> callback)
        {
            callback(GetBars(code, address, mode), index, cycle, 0);
        }

        public void QminBuxi(Q_Index index, 使用缓存模式 mode, bool append, string address, string code, Action<Q_Index, List<q_dayBase>> callback)
        {
            callback(index, GetBars(code, address, mode));
        }

        /// <summary>
        /// 回调里又请求同样数据（图表在回调中切换周期）时不再回调，免得无穷递归
        /// </summary>
        public void QDayBuxi(Q_Index index, 使用缓存模式 mode, bool append, string address, string code, Action<Q_Index, List<q_dayBase>> callback)
        {
            if (inDayCallback)
                return;
            List<q_dayBase> bars = GetBars(code, address, mode);
            inDayCallback = true;
            try
            {
                callback(index, bars);
            }
            finally
            {
                inDayCallback = false;
            }
        }

        [ThreadStatic]
        private static bool inDayCallback;

        /// <summary>
        /// 缓存里已有数据时返回 true，由调用者用现有数据；否则请求后交给回调
        /// </summary>
        public bool QDayBuxi(Q_Index index, 使用缓存模式 mode, bool append, string address, string code, CycleType cycle, object state, Action<List<q_dayBase>, Q_Index, CycleType, int> callback)
        {
            lock (requestLock)
            {
                if (mode == 使用缓存模式.使用 && cache.ContainsKey(code + "|" + address))
                    return true;
            }
            callback(GetBars(code, address, mode), index, cycle, 0);
            return false;
        }

        /// <summary>
        /// 主图的分析线由窗格按K线算出，这里不另外模拟
        /// </summary>
        public void SimulateData(Q_Index index, outputLines output)
        {
        }

        public void SetM(object ob)
        {
            reply = (CycleData)((MessageForUpdate)ob).Data;
            replied.Set();
        }

        public void AddRequst()
        {
        }

        public void CancleRequst(int iTag)
        {
            QuoManager.DeleteReq(iTag);
        }

        public IntPtr GetHandle()
        {
            return IntPtr.Zero;
        }

        public string GetText()
        {
            return "";
        }
    }
}
