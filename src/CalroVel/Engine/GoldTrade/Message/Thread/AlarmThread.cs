/*
 * Watches price alarms against pushed quotes. AddRequst loads the local alarms and subscribes once
 * to their distinct codes. Each quote push arrives at SetM, where Check marks every met alarm as
 * Notice while holding the shared set's lock. If any alarm was marked, the popup is shown through
 * BeginInvoke on the UI thread. The object has to be built on the UI thread before any push, so
 * the popup already has its window handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVel.Applicaton.GoldTrade;
using CalroVel.Domain.GoldTrade.State;
using CalroVel.Engine.GoldTrade.Service;
using CalroVel.Engine.GoldTrade.View.NTForm;
using CalroVel.Engine.GoldTrade.View.NTForm.Alarm;
using PublicLib;

namespace CalroVel.Engine.GoldTrade.Message.Thread
{
    /// <summary>
    /// 后台工作：记下各线程为哪个产品做完了工作
    /// </summary>
    public class Base
    {
        /// <summary>
        /// Keeps one product code per flag; a later FinishWork for the same flag overwrites it.
        /// </summary>
        private static readonly Dictionary<int, string> finished = new Dictionary<int, string>();

        public static void FinishWork(int flag, string productCode)
        {
            lock (finished)
                finished[flag] = productCode;
        }
    }

    /// <summary>
    /// 预警检查：订阅预警合约的行情，推送的行情满足条件时把预警标为 Notice 并弹出提示窗
    /// </summary>
    public class AlarmThread : Base, IintPtr
    {
        public const int Flag = 1;

        private readonly FrmAlarm popup;
        private int subscribeId;

        /// <summary>
        /// 在界面线程上创建，提示窗的句柄随之建立
        /// </summary>
        public AlarmThread(FrmAlarm popup)
        {
            this.popup = popup;
            // Reading Handle creates the popup's window, which BeginInvoke needs before the popup
            // is ever shown.
            IntPtr handle = popup.Handle;
        }

        /// <summary>
        /// 读入本地预警并订阅它们的合约
        /// </summary>
        public void Start()
        {
            LocalAlarmService.GetInstance().Load();
            HashedSet alarms = Config.GetInstance().getgoldAlarmList();
            string[] codes;
            lock (alarms.SyncRoot)
                codes = alarms.Select(a => a.Code).Distinct().ToArray();
            // With no alarms there is no subscription, and subscribeId keeps its earlier value.
            if (codes.Length > 0)
                subscribeId = QuoManager.AddReq(new DataUpdate { bdataType = PublicLib.Struct.RequstType.DetailSUBSCRIBE, isSubscribe = true, iSubscribeId = Data.SubscribeId, Control = this, ob = new Requst_0x21 { scode = codes } });
        }

        /// <summary>
        /// 监控中的预警，行情满足条件的标为 Notice；有新的返回 true
        /// </summary>
        public bool Check(IEnumerable<Quotation> quotes)
        {
            bool notice = false;
            HashedSet alarms = Config.GetInstance().getgoldAlarmList();
            lock (alarms.SyncRoot)
                foreach (CalroVel.Domain.GoldTrade.Alarm alarm in alarms.Where(a => a.State == 0))
                {
                    // Non-GoldMarket quotes are ignored, and the first quote whose InstCode equals
                    // the alarm code is used.
                    GoldMarket quote = quotes.OfType<GoldMarket>().FirstOrDefault(q => q.QuoInfo.InstCode == alarm.Code);
                    if (quote != null && alarm.IsMet(quote))
                    {
                        alarm.Quote = quote;
                        alarm.State = AlarmCondition.Notice;
                        notice = true;
                    }
                }
            return notice;
        }

        public void SetM(object ob)
        {
            // The payload has to be a sequence of Quotation, or the cast throws.
            if (Check((IEnumerable<Quotation>)ob))
                popup.BeginInvoke(new Action(ShowPopup));
        }

        /// <summary>
        /// 提示窗显示在屏幕右下角
        /// </summary>
        private void ShowPopup()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // Puts the popup in the lower-right corner of the working area. In a 1920×1040 area a
            // 300×200 popup goes to (1620, 840).
            popup.Location = new Point(area.Right - popup.Width, area.Bottom - popup.Height);
            popup.Opacity = 1.0;
            popup.Show();
        }

        public void AddRequst()
        {
            Start();
        }

        public void CancleRequst(int iTag)
        {
            // iTag is not read; the call always removes the subscription made in Start.
            QuoManager.DeleteReq(subscribeId);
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
