/*
 * Keeps the registry of quote subscriptions, queues their requests through QuoManagerService and
 * routes parsed server replies back to the subscribing control. AddReq and AddUpdate record a
 * DataUpdate in mUpdateList and map its subscribe id to its control in Subscribers, and
 * RefreshData builds a request body from the data type and queues it. SetRefresh parses a reply,
 * either reads K-line bars or merges quotes into a copy of PublicUnit.allQuos, then looks up the
 * control by subscribe id and hands it the result on its UI thread. Every removal goes through
 * RemoveUpdate, which drops matches under mLockForChange and then queues cancel requests.
 * ResetUpdate snapshots the list and resends subscribed entries after a reconnect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuoMessages;
using PublicLib;
using PublicLib.Struct;
using PublicLib.Struct.QuoEnum;
using PublicLib.Bll;
using Cycles.Core;
using CalroVel.Engine.GoldTrade.Framework;

namespace CalroVel.Engine.GoldTrade.Service
{
    public static class QuoManager
    {
        /// <summary>
        /// Every registered subscription; it is read and changed only under mLockForChange,
        /// together with Subscribers and mUpdateListForChange.
        /// </summary>
        private static readonly List<DataUpdate> mUpdateList;
        /// <summary>
        /// Snapshot filled by CompareUpdate, so that ResetUpdate can resend without holding the
        /// lock while it queues requests.
        /// </summary>
        private static readonly List<DataUpdate> mUpdateListForChange;
        private static readonly object mLockForChange = new object();
        private static readonly CycleCalendar mCsp = new CycleCalendar();

        /// <summary>
        /// Maps a subscribe id to the control that receives its replies; a later AddUpdate with the
        /// same id overwrites the earlier control, and entries with a null Control are never added.
        /// </summary>
        internal static Dictionary<int, IintPtr> Subscribers = new Dictionary<int, IintPtr>();

        public static void ClearUpdateForChange()
        {
            lock (mLockForChange)
            {
                mUpdateListForChange.Clear();
            }
        }

        /// <summary>
        /// 重连后重新发送全部订阅
        /// </summary>
        public static void ResetUpdate()
        {
            // Snapshot first, then resend only entries whose isSubscribe is set; other entries
            // stay registered but are not requested again.
            CompareUpdate(null);
            foreach (DataUpdate d in mUpdateListForChange.ToArray())
                if (d.isSubscribe)
                    RefreshData(d);
        }

        /// <summary>
        /// 取当前订阅的副本，遍历时不必持锁
        /// </summary>
        private static void CompareUpdate(object state)
        {
            lock (mLockForChange)
            {
                mUpdateListForChange.Clear();
                mUpdateListForChange.AddRange(mUpdateList);
            }
        }

        public static void AddUpdate(DataUpdate data)
        {
            lock (mLockForChange)
            {
                mUpdateList.Add(data);
                if (data.Control != null)
                    Subscribers[data.iSubscribeId] = data.Control;
            }
        }

        public static void AddUpdate(DataUpdate data, int iSubscribeId)
        {
            // The id is set before registering so that the Subscribers key and later removals by
            // id match this entry.
            data.iSubscribeId = iSubscribeId;
            AddUpdate(data);
        }

        /// <summary>
        /// 删除符合条件的订阅，订阅过的向服务器取消
        /// </summary>
        private static void RemoveUpdate(object state)
        {
            // The state must be a Predicate<DataUpdate>; any other object makes this cast throw
            // InvalidCastException.
            Predicate<DataUpdate> match = (Predicate<DataUpdate>)state;
            List<DataUpdate> removed;
            lock (mLockForChange)
            {
                // Matches are collected before RemoveAll, so the cancel requests can still be
                // built after the lock is released.
                removed = mUpdateList.FindAll(match);
                mUpdateList.RemoveAll(match);
                foreach (DataUpdate d in removed)
                    Subscribers.Remove(d.iSubscribeId);
            }
            // Cancels are queued outside the lock, and only for entries that had been subscribed
            // on the server.
            foreach (DataUpdate d in removed)
                if (d.isSubscribe)
                    QuoManagerService.AddReq(new QuoRequest(RequstType.cancelSUBSCRIBE, d.iSubscribeId, new byte[0]));
        }

        public static bool DeleteUpdate(IintPtr UpForm)
        {
            RemoveByForm(UpForm);
            return true;
        }

        public static bool DeleteUpdate(IintPtr UpForm, PublicLib.Struct.RequstType requstType)
        {
            RemoveUpdate(new Predicate<DataUpdate>(d => d.Control == UpForm && d.bdataType == requstType));
            return true;
        }

        public static bool DeleteUpdate(IintPtr UpForm, int iSubscribeId)
        {
            RemoveUpdate(new Predicate<DataUpdate>(d => d.Control == UpForm && d.iSubscribeId == iSubscribeId));
            return true;
        }

        public static int DeleteReq(int iSubscribeId)
        {
            int count;
            lock (mLockForChange)
            {
                // Returns how many entries matched before removal; for example, two entries with
                // id 7 give 2, and an unknown id gives 0.
                count = mUpdateList.FindAll(d => d.iSubscribeId == iSubscribeId).Count;
            }
            RemoveBySubscribeId(iSubscribeId);
            return count;
        }

        /// <summary>
        /// 登记订阅并向服务器发送请求，返回订阅号
        /// </summary>
        public static int AddReq(DataUpdate inDataUpdate)
        {
            AddUpdate(inDataUpdate);
            return RefreshData(inDataUpdate);
        }

        public static int GetRefresh(DataUpdate inDataUpdate)
        {
            return RefreshData(inDataUpdate);
        }

        private static int RefreshData(DataUpdate data)
        {
            byte[] body = new byte[0];
            // DetailSUBSCRIBE sends the code list of a Requst_0x21 in ob, or else the single
            // CodeIndex code; KLineData sends the Requst_0x13 in ob, or else a day-cycle request
            // for that code; any other type sends an empty body.
            if (data.bdataType == RequstType.DetailSUBSCRIBE)
                body = QuoBody.WriteCodes(data.ob is Requst_0x21 ? ((Requst_0x21)data.ob).scode : new string[] { data.CodeIndex.code });
            else if (data.bdataType == RequstType.KLineData)
                body = QuoBody.WriteKLineRequest(data.ob is Requst_0x13 ? (Requst_0x13)data.ob : new Requst_0x13 { sCode = data.CodeIndex.code, cycle = CycleType.Day });
            QuoManagerService.AddReq(new QuoRequest(data.bdataType, data.iSubscribeId, body));
            // The id comes from the DataUpdate itself, so callers get back the id they registered.
            return data.iSubscribeId;
        }

        /// <summary>
        /// 处理服务器的应答和推送：行情写入全局行情，再交给订阅的控件，返回通知的控件数
        /// </summary>
        public static int SetRefresh(byte[] bytes)
        {
            QuoResponse rsp = new QuoResponse();
            rsp.Parse(bytes);
            object ob;
            if (rsp.Type == RequstType.KLineData)
            {
                Requst_0x13 req;
                CycleData bars = QuoBody.ReadBars(rsp.Body, out req);
                // The request echoed in the reply supplies the code, so the receiver can tell
                // which instrument the bars belong to.
                ob = new MessageForUpdate { bDataType = (byte)rsp.Type, sCode = req.sCode, Data = bars };
            }
            else
            {
                List<GoldMarket> quotes = QuoBody.ReadQuotes(rsp.Body);
                // 界面线程不加锁地遍历全局行情，所以改在副本上，再整体换上
                ObservableCollection<Quotation> quos = new ObservableCollection<Quotation>(PublicUnit.allQuos);
                // Each quote replaces the entry with the same InstCode or is appended; for
                // example, allQuos holding A,B and a reply with B,C gives A,B',C.
                foreach (GoldMarket q in quotes)
                {
                    int i = 0;
                    while (i < quos.Count && quos[i].QuoInfo.InstCode != q.QuoInfo.InstCode)
                        i++;
                    if (i < quos.Count)
                        quos[i] = q;
                    else
                        quos.Add(q);
                    // A product-list reply also registers unknown instruments, with SType taken
                    // from the first character of MarketCode, and resets each instrument's static
                    // market data.
                    if (rsp.Type == RequstType.MarketProductListQuery && !PublicUnit.productCollection.Exists(p => p.InstCode == q.QuoInfo.InstCode))
                        PublicUnit.productCollection.Add(new InstrumentObject { InstCode = q.QuoInfo.InstCode, InstName = q.QuoInfo.InstName, Visibale = "true", InstClass = InstumentClass.行情, SType = q.MarketCode.Substring(0, 1) });
                    if (rsp.Type == RequstType.MarketProductListQuery)
                        lock (PageData.lockDictMarket)
                            PageData.dictionaryMarkets[new Q_Index { Market = q.QuoInfo.InstCode }] = new HQ_StaticData();
                }
                // Swapping in the whole collection means readers see either the old list or the
                // fully merged one.
                PublicUnit.allQuos = quos;
                if (rsp.Type == RequstType.MarketProductListQuery)
                    PublicUnit.SelectCurrentProducts();
                ob = PublicUnit.allQuos;
            }
            IintPtr control;
            lock (mLockForChange)
            {
                // A reply with no registered control returns 0, but the global quotes above have
                // already been updated.
                if (!Subscribers.TryGetValue(rsp.SubscribeId, out control))
                    return 0;
            }
            // A disposed control has its subscriptions removed by CheckStatus and receives
            // nothing.
            if (CheckStatus(new DataUpdate { Control = control, iSubscribeId = rsp.SubscribeId }) < 0)
                return 0;
            // 控件在自己的界面线程上收到数据，窗口未创建时等到创建后再交给它
            System.Windows.Forms.Control ui = control as System.Windows.Forms.Control;
            // Receivers that are not WinForms controls get SetM directly on the handler thread.
            if (ui == null)
                control.SetM(ob);
            else if (ui.IsHandleCreated)
                ui.BeginInvoke(new Action<object>(control.SetM), ob);
            else
            {
                // The handler unhooks itself first, so the data is delivered only once, on the
                // first handle creation.
                EventHandler created = null;
                created = (sender, e) =>
                {
                    ui.HandleCreated -= created;
                    ui.BeginInvoke(new Action<object>(control.SetM), ob);
                };
                ui.HandleCreated += created;
            }
            return 1;
        }

        private static void RemoveByForm(object form)
        {
            RemoveUpdate(new Predicate<DataUpdate>(d => d.Control == form));
        }

        private static void RemoveBySubscribeId(object subscribeId)
        {
            RemoveUpdate(new Predicate<DataUpdate>(d => d.iSubscribeId == (int)subscribeId));
        }

        /// <summary>
        /// 控件已释放时删除它的订阅并返回 -1
        /// </summary>
        private static int CheckStatus(DataUpdate data)
        {
            System.Windows.Forms.Control ui = data.Control as System.Windows.Forms.Control;
            // Returns 0 for non-controls and live controls; only a disposed control triggers
            // removal.
            if (ui == null || !ui.IsDisposed)
                return 0;
            RemoveByForm(data.Control);
            return -1;
        }

        static QuoManager()
        {
            mUpdateList = new List<DataUpdate>();
            mUpdateListForChange = new List<DataUpdate>();
        }
    }

    public class ShortCompare : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            // Both shorts are widened to int before subtracting, so the difference cannot
            // overflow; for example, 5 and 3 give 2 and 3 and 5 give -2.
            return ((short)x - (short)y);
        }
    }
}
