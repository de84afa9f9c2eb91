/*
 * Shows forex quotes in a grid with one row per instrument. AddRequst registers a single detail
 * subscription with QuoManager, and CancleRequst or disposal removes it. SetM takes a batch of
 * quotations and skips anything that is not a GoldMarket quote for the 外汇 market. For each
 * remaining quote it creates a row the first time an instrument code is seen, then overwrites that
 * row's price cells and colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalroVel.Domain.GoldTrade.QuoInfo;
using CalroVel.Engine.GoldTrade.Service;
using CalroVel.UI.Grid;
using PublicLib;

namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    /// <summary>
    /// 外汇报价表：每个外汇品种一行，随行情推送刷新
    /// </summary>
    public class 外汇Control : Control, IintPtr
    {
        /// <summary>
        /// Maps each instrument code to its grid row, so a code gets exactly one row and later
        /// quotes update it in place.
        /// </summary>
        private readonly IDictionary<string, Row> goodDictionary = new Dictionary<string, Row>();
        /// <summary>
        /// Zero means there is no subscription. AddRequst subscribes only while this is zero, so
        /// repeated calls do not add more requests.
        /// </summary>
        private int m_iSubscribeId;
        private GridView dgvInstListQuo;

        public 外汇Control()
        {
            InitializeComponent();
            this.Disposed += (sender, e) => CancleRequst();
        }

        public GridView GridView
        {
            get { return dgvInstListQuo; }
        }

        public void AddRequst()
        {
            if (m_iSubscribeId == 0)
                m_iSubscribeId = QuoManager.AddReq(new DataUpdate { bdataType = PublicLib.Struct.RequstType.DetailSUBSCRIBE, isSubscribe = true, iSubscribeId = Data.SubscribeId, Control = this, ob = new Requst_0x21 { scode = new string[0] } });
        }

        public void CancleRequst()
        {
            QuoManager.DeleteReq(m_iSubscribeId);
            // Resetting to zero lets a later AddRequst subscribe again.
            m_iSubscribeId = 0;
        }

        /// <summary>
        /// The tag is ignored, and the single subscription is cancelled.
        /// </summary>
        public void CancleRequst(int iTag)
        {
            CancleRequst();
        }

        public IntPtr GetHandle()
        {
            return Handle;
        }

        public string GetText()
        {
            return Text;
        }

        /// <summary>
        /// 外汇行情写入各行：最新价、涨跌、买入价、卖出价，涨红跌绿，平盘用行情文字颜色
        /// </summary>
        public void SetM(object ob)
        {
            // 行情文字的字体和颜色（配置对话框的行情文字页），配置改后下一次推送即生效
            dgvInstListQuo.DefaultCellStyle.Font = QuoGlobal.quoMarketFont;
            // The payload must be an enumerable of Quotation; any other object fails at this cast.
            foreach (Quotation q in (IEnumerable<Quotation>)ob)
            {
                GoldMarket quo = q as GoldMarket;
                if (quo == null || quo.MarketCode != "外汇")
                    continue;
                Row row;
                if (!goodDictionary.TryGetValue(quo.QuoInfo.InstCode, out row))
                {
                    // Name and code share the first cell, separated by a carriage return. The four
                    // price cells start empty and are filled just below.
                    row = new Row(new object[] { quo.QuoInfo.InstName + "\r" + quo.QuoInfo.InstCode, "", "", "", "" });
                    goodDictionary[quo.QuoInfo.InstCode] = row;
                    dgvInstListQuo.Rows.Add(row);
                }
                // For example, dbSXJ 7.1250 minus dbSJZSP 7.1200 gives a change of 0.005. The
                // format "0.####" shows this as "0.005", and the positive change turns the row
                // red.
                double change = quo.QuoInfo.dbSXJ - quo.QuoInfo.dbSJZSP;
                row.Cells[1].Value = quo.NowBase.LastPrice.ToString("0.####");
                row.Cells[2].Value = change.ToString("0.####");
                row.Cells[3].Value = quo.NowBase.BuyPrice1.ToString("0.####");
                row.Cells[4].Value = quo.NowBase.SellPrice1.ToString("0.####");
                row.ForeColor = change > 0 ? Color.Red : change < 0 ? Color.Lime : QuoGlobal.quoMarketNormalColor;
            }
            // The grid is redrawn once, after the whole batch has been applied.
            dgvInstListQuo.Refresh();
        }

        private void InitializeComponent()
        {
            this.dgvInstListQuo = new GridView();
            this.SuspendLayout();
            // 
            // dgvInstListQuo
            // 
            this.dgvInstListQuo.Columns.Add("colName", "外汇", 0, GridViewLevelAlignment.Near, 100);
            this.dgvInstListQuo.Columns.Add("colLastPrice", "最新价", 0, GridViewLevelAlignment.Center, 70);
            this.dgvInstListQuo.Columns.Add("colUpDown", "涨跌", 0, GridViewLevelAlignment.Center, 70);
            this.dgvInstListQuo.Columns.Add("colBidPrice", "买入价", 0, GridViewLevelAlignment.Center, 70);
            this.dgvInstListQuo.Columns.Add("colAskPrice", "卖出价", 0, GridViewLevelAlignment.Center, 70);
            this.dgvInstListQuo.Dock = DockStyle.Fill;
            this.dgvInstListQuo.Name = "dgvInstListQuo";
            // 
            // 外汇Control
            // 
            this.Controls.Add(this.dgvInstListQuo);
            this.Name = "外汇Control";
            this.ResumeLayout(false);
        }
    }
}
