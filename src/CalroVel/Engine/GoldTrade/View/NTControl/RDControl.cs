/*
 * Hosts one trend chart for a product code and manages the quote subscriptions that feed it.
 * SetCode stores the code and builds the chart. AddRequst starts the quote service and registers a
 * detail subscription, keeping the returned request ID in a list. The two CancleRequst overloads
 * delete those IDs from QuoManager and from the list. The chart redraws with UpDateQuote(true)
 * when the code is set, when a feed object is bound through SetM, and when the control becomes
 * visible with tab index zero; SetCode should come before AddRequst, since the subscription uses
 * the current code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GraphicsLib.trendBase;
using PublicLib;
using CalroVel.Engine.GoldTrade.Service;

namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    /// <summary>
    /// 热点综合判断结果集控件
    /// </summary>
    public class RDControl : UserControl, IintPtr
    {
        #region	Members
        // 走势结果组合控件实例
        private UCTrendTtile trendTtile;

        // 当前句柄值
        private IntPtr nHandle;

        // 绑定的实时行情
        private object dataUpdate = null;

        //productid
        private string strProductID = "";

        // 行情请求ID列表
        private List<int> listRequstID;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Properties

        /// <summary>
        /// Returns the code last given to SetCode, or an empty string before any call.
        /// </summary>
        public string Code
        {
            get
            {
                return this.strProductID;
            }
        }

        /// <summary>
        /// 指数行情项列表
        /// </summary>
        public List<int> ListRequstID
        {
            // Stays null until the first AddRequst call, because the list is created there.
            get
            {
                return listRequstID;
            }
        }
        #endregion

        #region 构造


        public RDControl()
        {
            // Only attaches the VisibleChanged handler, so no chart exists until SetCode runs.
            InitializeComponent();
        }

        public void SetCode(string code)
        {
            this.strProductID = code;
            // Each call builds a new chart in place of any earlier one; the code is passed both to
            // the constructor and to GeterCharDataOrder.
            if (this.trendTtile != null)
                this.trendTtile.Dispose();
            this.trendTtile = new UCTrendTtile(this.strProductID);
            this.trendTtile.Location = new System.Drawing.Point(5, 0);
            this.trendTtile.Name = "uCTrendTtile1";
            this.trendTtile.Size = this.Size;
            this.trendTtile.EnableMouseEvent = false;
            this.trendTtile.GeterCharDataOrder = this.strProductID;
            // Fill docking makes the chart follow the control's size once layout runs, so the
            // location and size set above are only starting values.
            this.trendTtile.Dock = DockStyle.Fill;

            this.Controls.Add(this.trendTtile);
            this.Size = this.Size;

            this.trendTtile.UpDateQuote(true);
        }
        #endregion

        #region	EventHandle
        // 控件显示后刷新行情
        void RDControl_VisibleChanged(object sender, EventArgs e)
        {
            // Hidden instances, instances with another tab index, and instances that have not had
            // SetCode called yet all skip the redraw.
            if (this.Visible && this.TabIndex == 0 && this.trendTtile != null)
            {
                this.trendTtile.UpDateQuote(true);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// 有效控件的整型内存地址
        /// </summary>
        /// <returns></returns>
        public IntPtr GetHandle()
        {
            // Reading Handle creates the window handle if it does not exist yet; later calls
            // return the cached value.
            if (nHandle == IntPtr.Zero)
                nHandle = Handle;

            return nHandle;
        }

        /// <summary>
        /// 返回控件文本
        /// </summary>
        /// <returns></returns>
        public string GetText()
        {
            return this.Text;
        }


        /// <summary>
        /// 取消行情请求
        /// </summary>
        public void CancleRequst(int iTag)
        {
            // The request is deleted from QuoManager even when the list is null or lacks the ID,
            // and Remove drops only the first match.
            QuoManager.DeleteReq(iTag);
            if (listRequstID != null)
                listRequstID.Remove(iTag);
        }

        /// <summary>
        /// 绑定实时行情对象
        /// </summary>
        /// <param name="ob"></param>
        public void SetM(object ob)
        {
            // The feed object is stored and the chart redraws from the latest quote.
            dataUpdate = ob;
            if (this.trendTtile != null)
                this.trendTtile.UpDateQuote(true);
        }

        /// <summary>
        /// 向行情服务器发送行情请求
        /// </summary>
        public void AddRequst()
        {
            QuoManagerService.Run();
            if (listRequstID == null)
                listRequstID = new List<int>();
            // Subscribes to detail data for the single current code. Each call adds another
            // request and stores its ID, so CancleRequst can delete it later.
            listRequstID.Add(QuoManager.AddReq(new DataUpdate { bdataType = PublicLib.Struct.RequstType.DetailSUBSCRIBE, isSubscribe = true, iSubscribeId = Data.SubscribeId, Control = this, ob = new Requst_0x21 { scode = new[] { strProductID } } }));
        }
        /// <summary>
        /// 释放控件资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 取消所有行情请求
        /// </summary>
        public void CancleRequst()
        {
            // With no AddRequst call yet, there is nothing to delete.
            if (listRequstID == null)
                return;
            foreach (int id in listRequstID)
                QuoManager.DeleteReq(id);
            // The list is cleared after the loop, because removing entries inside the foreach
            // would break the enumeration.
            listRequstID.Clear();
        }
        #endregion

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Every message goes to the base handling unchanged.
            base.WndProc(ref m);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "RDControl";
            this.VisibleChanged += new EventHandler(this.RDControl_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
