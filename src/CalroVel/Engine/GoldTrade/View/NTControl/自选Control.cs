/*
 * Lists instruments in a grid, one row per current product that has a matching quote in
 * PublicUnit.allQuos, and refreshes those rows as quotes arrive. When the window handle is
 * created, AddRequst subscribes through QuoManager if m_iSubscribeId is zero, builds the columns
 * when there are none, and then builds the rows. CancleRequst drops the subscription and rebuilds
 * the product list for the menu state before building the rows again. Quotes reach Notify through
 * SetM, which replaces allQuos, or through WndProc. Notify rewrites row cells, colours, limit
 * prices and shared quote-view state, and the menus open the config dialog or remove an instrument
 * from config.Insts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalroVel.Domain.GoldTrade.QuoInfo;
using CalroVel.Engine.GoldTrade.Service;
using CalroVel.Engine.GoldTrade.View.NTDialog;
using CalroVel.UI;
using CalroVel.UI.Grid;
using PublicLib;

namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class 自选Control : Control, IintPtr, ISubject
    {
        #region 委托定义

        /// <summary>
        /// Signature of UpdateConfigEvent. The sender passed is always this control, and the event
        /// is raised only after the config dialog closes with OK.
        /// </summary>
        public delegate void UpdateConfigHandle(object sender);

        #endregion

        private static readonly List<GridView> listGridView = new List<GridView>();
        /// <summary>
        /// One ConfigDialog is created in the constructor and reused each time the 配置 menu item is
        /// clicked or the grid gets a right-button double-click. Its UpdateUIEvent is wired to
        /// config_UpdateUIEvent, which rebuilds the grid.
        /// </summary>
        private readonly ConfigDialog config;
        private readonly FontConverter fc = new FontConverter();
        private readonly IDictionary<string, Row> goodDictionary = new Dictionary<string, Row>();
        private readonly List<Q_Index> m_listCode;
        private readonly List<Q_Index> m_OldlistCode;
        /// <summary>
        /// Held by WndProc around the Notify call it makes for the one message id it handles.
        /// </summary>
        private readonly object m_obLock = new object();
        /// <summary>
        /// Set from Handle when the handle is created and returned by GetHandle. It stays
        /// IntPtr.Zero until then.
        /// </summary>
        private IntPtr m_handle;
        /// <summary>
        /// Observers added by Attach and removed by Detach. List.Add accepts the same observer
        /// twice, and removing one that is not in the list does nothing.
        /// </summary>
        private readonly IList<IObserver> m_subjects;
        private UpdateConfigHandle bt;
        /// <summary>
        /// Last code recorded by Notify. It is exposed through SelectedCode and compared with
        /// quoterView.InstCode, and it stays null until Notify first records a code.
        /// </summary>
        private string m_selectedCode = null;
        /// <summary>
        /// Zero means there is no live subscription. AddRequst subscribes only while it is zero and
        /// stores the id that QuoManager.AddReq returns. CancleRequst deletes that id and sets the
        /// field back to zero.
        /// </summary>
        private int m_iSubscribeId;
        private readonly object[,] columnstyle;

        private IContainer components;
        private NTContextMenuStrip contextMenuStrip1;
        private GridView dgvInstListQuo;
        private ToolStripMenuItem 配置ToolStripMenuItem;
        private ToolStripMenuItem tmiZX;
        private ToolStripMenuItem tsmiHideColumn;
        private NTContextMenuStrip ntMenuStrip;

        /// <summary>
        /// 配置更新后触发
        /// </summary>
        public event UpdateConfigHandle UpdateConfigEvent;


        /// <summary>
        /// Opens the shared dialog on the 品种设置 page. Any result other than OK returns here without
        /// raising UpdateConfigEvent, so listeners hear only about accepted changes.
        /// </summary>
        private void 配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            config.ShowType = ConfigDialog.ConfigType.品种设置;
            if (config.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (UpdateConfigEvent != null)
            {
                UpdateConfigEvent(this);
            }
        }

        /// <summary>
        /// Writes the log line, then clears the grid selection and repaints. With nothing selected
        /// (SelectedIndex -1) only the log line is written.
        /// </summary>
        private void tmiZX_Click(object sender, EventArgs e)
        {
            LogHelper.GetLogger().WriteLog("自选控件双击操作。");
            if (dgvInstListQuo.SelectedIndex == -1) return;
            dgvInstListQuo.ClearSelect();
            dgvInstListQuo.Refresh();
        }

        #region 属性

        /// <summary>
        /// Read-only view of m_selectedCode, the code last recorded by Notify.
        /// </summary>
        public string SelectedCode
        {
            get { return m_selectedCode; }
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because the handlers below attach to dgvInstListQuo,
        /// which it creates. No rows are built here; the first build happens on HandleCreated
        /// through AddRequst.
        /// </summary>
        public 自选Control()
        {
            InitializeComponent();

            Disposed += new EventHandler(自选Control_Disposed);
            HandleCreated += new EventHandler(自选Control_HandleCreated);
            config = new ConfigDialog();
            // The dialog's UpdateUIEvent is hooked once, for the whole life of the control.
            config.UpdateUIEvent += new ConfigDialog.UpdateUIHandle(config_UpdateUIEvent);

            m_listCode = new List<Q_Index>();
            m_OldlistCode = new List<Q_Index>();

            DoubleBuffered = true;
            m_subjects = new List<IObserver>();

            // Selection, mouse and size handlers. SizeChanged keeps columns 1 onward sharing the
            // width left beside column 0 whenever the grid is resized.
            dgvInstListQuo.SelectedIndexChanged += new EventHandler(dgvInstListQuo_SelectedIndexChanged);

            dgvInstListQuo.MouseDown += new MouseEventHandler(dgvInstListQuo_MouseDown);
            dgvInstListQuo.MouseDoubleClick += new MouseEventHandler(dgvInstListQuo_MouseDoubleClick);
            dgvInstListQuo.SizeChanged += new EventHandler(dgvInstListQuo_SizeChanged);
        }

        /// <summary>
        /// 建列后、表格得到实际宽度或改变宽度时，名称列以外的列重新平分余下的宽度
        /// </summary>
        private void dgvInstListQuo_SizeChanged(object sender, EventArgs e)
        {
            // With no columns there is nothing to size, and returning here also keeps Columns[0]
            // from being read on an empty collection.
            if (dgvInstListQuo.Columns.Count == 0) return;
            // The remaining width is the grid width less column 0's width, and it is handed to
            // PublicUnit.ConvertAutoSize with the count of the other columns. With the 11 columns
            // that InitDgvInstListQuo adds, that count is 10.
            int width = PublicUnit.ConvertAutoSize(dgvInstListQuo.Width - dgvInstListQuo.Columns[0].Width, dgvInstListQuo.Columns.Count - 1);
            // The loop starts at 1, so column 0 keeps its width and every later column gets the
            // same value.
            for (int i = 1; i < dgvInstListQuo.Columns.Count; i++)
            {
                dgvInstListQuo.Columns[i].Width = width;
            }
        }

        private void 自选Control_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// m_handle is set before AddRequst runs, so GetHandle already returns the real handle
        /// while the subscription request is made.
        /// </summary>
        private void 自选Control_HandleCreated(object sender, EventArgs e)
        {
            m_handle = Handle;
            AddRequst();
        }

        #region 初始化表头

        //初始化自选报价表头
        public void InitDgvInstListQuo()
        {
            // Fixed texts for cells 1 to 9. Every row gets "--" when any listed instrument's quote
            // is Open, and "0.0" when none is.
            string noccurtext = "--";
            string nodecimaltext = "0.0";

            // Fixed pixel width of the name column. SizeChanged shares whatever width is left
            // among the other columns.
            int marketNameWidth = 105;

            dgvInstListQuo.HeaderHeight = PublicUnit.ZiXuanHeight;
            // Clearing the columns first lets this method run again, as config_UpdateUIEvent does,
            // without adding a second set.
            dgvInstListQuo.ColumnHeaderMergeCount = 5;
            dgvInstListQuo.Columns.Clear();
            // 行情文字的字体和颜色（配置对话框的行情文字页）
            dgvInstListQuo.DefaultCellStyle.Font = QuoGlobal.quoMarketFont;
            dgvInstListQuo.DefaultCellStyle.ForeColor = QuoGlobal.quoMarketNormalColor;


            // Column 0 shows the instrument name and code joined by '\r'. Later code gets the code
            // back by splitting on '\r' or by taking index 1 of PublicUnit.fromMarket. The
            // finished grid has 11 columns, indexes 0 to 10, with LatestTime at index 10.
            dgvInstListQuo.Columns.Add("MarketName", "", 0, GridViewLevelAlignment.Near, marketNameWidth);
                //合约名称

            dgvInstListQuo.Columns.Add("MarketLatestPrice", "最新价", 0, GridViewLevelAlignment.Center);
                //最新价
            dgvInstListQuo.Columns.Add("UpDown", "涨跌", 0, GridViewLevelAlignment.Center);
            dgvInstListQuo.Columns.Add("UpDownRate", "涨幅%", 0, GridViewLevelAlignment.Center);
            dgvInstListQuo.Columns.Add("MarketBidPrice", "买入价", 0, GridViewLevelAlignment.Center); //买入价
            dgvInstListQuo.Columns.Add("MarketAskPrice", "卖出价", 0, GridViewLevelAlignment.Center); //卖出价
            dgvInstListQuo.Columns.Add("Strike", "开盘价", 0, GridViewLevelAlignment.Center); //开盘价
            dgvInstListQuo.Columns.Add("MarketHighestPrice", "最高价", 0, GridViewLevelAlignment.Center); //最高价
            dgvInstListQuo.Columns.Add("MarketLowestPrice", "最低价", 0, GridViewLevelAlignment.Center); //最低价
            dgvInstListQuo.Columns.Add("LastClear", "昨收价", 0, GridViewLevelAlignment.Center); //昨收价
            if (PublicUnit.EnableTime)
            {
                dgvInstListQuo.Columns.Add("LatestTime", "最新开收市时间", 0, GridViewLevelAlignment.Center);
            }
            else
            {
                dgvInstListQuo.Columns.Add("LatestTime", "最新开收市时间", 0, GridViewLevelAlignment.Center);
            }

            // Divides the width left after the fixed 105 px name column among the remaining
            // columns. Column 0 keeps its own width.
            dgvInstListQuo_SizeChanged(null, null);

            #region 初始化表格

            // One flag for the whole grid. A single Open quote among the listed instruments
            // switches every row's cells 1 to 9 to "--".
            bool isOpen = false;
            
            // By default the rows come from the global list itself. The block below may replace
            // this local reference with a filtered copy.
            IList<InstrumentObject> currentProductCollection = PublicUnit.currentProductCollection;

            // In trade mode the copy keeps the instrument whose code matches user.InstCode and
            // every instrument after it, in list order. For example, list A, B, C, D with user
            // code C gives C, D. If no code matches, the copy stays empty, the Count check below
            // skips the rebuild, and the existing rows stay on screen.
            if (PublicUnit.user != null && PublicUnit.nowProduct != null)
            {
                bool isTradeMode = false;
                currentProductCollection = new List<InstrumentObject>();

                // ToList walks a snapshot of the global list, not the live list.
                foreach (var row in PublicUnit.currentProductCollection.ToList())
                {
                    if (!isTradeMode)
                    {
                        if (PublicUnit.StringToBytes(row.InstCode) ==
                            PublicUnit.StringToBytes(PublicUnit.user.InstCode))
                        {
                            isTradeMode = true;
                        }
                    }

                    if (isTradeMode)
                    {
                        currentProductCollection.Add(row);
                    }
                }
            }
            if (currentProductCollection != null && currentProductCollection.Count > 0)
            {
                // Rows are cleared only when there is something to list. A null or empty list
                // leaves the grid as it was.
                dgvInstListQuo.Rows.Clear();
                foreach (InstrumentObject item in currentProductCollection)
                {
                    // This first pass only decides isOpen. Rows are added in the second pass, so
                    // every row gets the same fixed text.
                    foreach (var q in PublicUnit.allQuos)
                    {
                        if (q == null) continue;
                        if (PublicUnit.StringToBytes(q.QuoInfo.InstCode) ==
                            PublicUnit.StringToBytes(item.InstCode))
                        {
                            if (q.QuoInfo.MarketState == EnumMarketState.Open)
                            {
                                isOpen = true;
                            }
                        }
                    }
                }

                foreach (InstrumentObject item in currentProductCollection)
                {
                    // Items are filtered in this order: null items; items whose Visibale text is
                    // "false" in any letter case; every item in the 持仓查询 state; and, in states
                    // other than 设置 and 行情, items whose InstClass differs from the state. A null
                    // Visibale would throw at ToLower.
                    if (item == null) continue;
                    if (item.Visibale.ToLower() == "false") continue;
                    if (PublicUnit.m_MenuState == InstumentClass.持仓查询) continue;
                    if (PublicUnit.m_MenuState != InstumentClass.设置 && PublicUnit.m_MenuState != InstumentClass.行情 &&
                        item.InstClass != PublicUnit.m_MenuState) continue;
                    // In the 行情 state, this one instrument code is left out when the first current
                    // product has code "2181".
                    if (PublicUnit.m_MenuState == InstumentClass.行情 && PublicUnit.nowProduct[0].InstCode == "2181" &&
                        PublicUnit.StringToBytes(item.InstCode) == PublicUnit.StringToBytes("FUSORV9"))
                        continue;

                    // A row is added for each quote whose code matches. A code present twice in
                    // allQuos therefore gives two rows, and a code missing from allQuos gives
                    // none.
                    foreach (var q in PublicUnit.allQuos)
                    {
                        if (q == null) continue;
                        if (PublicUnit.StringToBytes(q.QuoInfo.InstCode) == PublicUnit.StringToBytes(item.InstCode))
                        {
                            // Each row holds 18 values but the grid has 11 columns. The values
                            // are: 0 name and code; 1 to 9 the fixed text; 10 a status text; 11
                            // and 12 dbZGJ and dbZDJ, taken from the item when Sctype is "2" and
                            // from the quote otherwise; 13 dbSJZSP as text; 14 ztstate; 15 -1; 16
                            // dbSXJ minus dbSJZSP as text; 17 the change percent. For example,
                            // dbSXJ 105, dbSJZSP 100 and dw 0 give 100 × 0.05 = "5%". A negative
                            // dw gives "-5%", and dbSJZSP 0 gives "0%".
                            Row row = new Row(new object[]
                            {
                                item.InstName + "\r" + item.InstCode,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                "",
                                (item.Sctype != "2") ? q.QuoInfo.dbZGJ : item.dbZGJ,
                                (item.Sctype != "2") ? q.QuoInfo.dbZDJ : item.dbZDJ,
                                string.Format("{0}{1}", (q.QuoInfo.dbSJZSP), ""),
                                item.ztstate,
                                -1,
                                string.Format("{0}{1}", (q.QuoInfo.dbSXJ - q.QuoInfo.dbSJZSP), ""),
                                string.Format("{0}%", (item.dw >= 0 ? 100 : -100) *
                                                       ((q.QuoInfo.dbSJZSP == 0.0)
                                                           ? 0.0 : ((q.QuoInfo.dbSXJ - q.QuoInfo.dbSJZSP)/
                                                                    q.QuoInfo.dbSJZSP))),
                            }) {Tag = 0};

                            // Outside the 行情 state the row keeps its default colour, and only
                            // column 0's CellForeColor is set, to white.
                            if (PublicLib.PublicUnit.m_MenuState == InstumentClass.行情)
                            {
                                row.ForeColor = dgvInstListQuo.DefaultCellStyle.ForeColor;
                                // Direction colours apply only when QUOCLOSE is off and the
                                // previous close is non-zero, or when QUOLAST is off. Latest above
                                // the close shows red and latest below shows lime. An equal price
                                // keeps the quote text colour set just above.
                                if ((q.QuoInfo.dbSJZSP != 0 || !PublicUnit.QUOLAST) && !PublicUnit.QUOCLOSE)
                                {
                                    if (q.QuoInfo.dbSXJ > q.QuoInfo.dbSJZSP)
                                    {
                                        // CellForeColor belongs to column 0, not to the row, so
                                        // each added row overwrites it. After the loop it holds
                                        // the value chosen for the last row added.
                                        dgvInstListQuo.Columns[0].CellForeColor = Color.Red;
                                        row.ForeColor = Color.Red;
                                    }
                                    else if (q.QuoInfo.dbSXJ < q.QuoInfo.dbSJZSP)
                                    {
                                        dgvInstListQuo.Columns[0].CellForeColor = Color.Lime;
                                        row.ForeColor = Color.Lime;
                                    }
                                }
                                else
                                {
                                    dgvInstListQuo.Columns[0].CellForeColor = Color.White;
                                }
                            }
                            else
                            {
                                dgvInstListQuo.Columns[0].CellForeColor = Color.White;
                            }
                            dgvInstListQuo.Rows.Add(row);
                        }
                    }
                }

                // Runs the width sharing again once all rows are in.
                dgvInstListQuo_SizeChanged(null, null);

                // Maps the status text in cell 10 to a row foreground colour. 正常 and 注意 give
                // white; 警示, 强警示, 限开仓, 强平 and 部分平仓 give yellow; any other text leaves the colour
                // unchanged. A null cell 10 is skipped before ToString is called.
                foreach (Row r in dgvInstListQuo.Rows)
                {
                    if (r[10].Value != null)
                    {
                        switch (r[10].Value.ToString())
                        {
                            case "正常":
                                r.Foreground = Color.White;
                                break;
                            case "注意":
                                r.Foreground = Color.White;
                                break;
                            case "警示":
                                r.Foreground = Color.Yellow;
                                break;
                            case "强警示":
                                r.Foreground = Color.Yellow;
                                break;
                            case "限开仓":
                                r.Foreground = Color.Yellow;
                                break;
                            case "强平":
                                r.Foreground = Color.Yellow;
                                break;
                            case "部分平仓":
                                r.Foreground = Color.Yellow;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            #endregion
        }

        //跟新自写报价表头中的数据
        public void config_UpdateUIEvent()
        {
            // With no rows yet, this returns without rebuilding either the columns or the rows.
            if (dgvInstListQuo.Rows.Count == 0)
            {
                return;
            }

            // The selection is cleared before InitDgvInstListQuo rebuilds the columns and rows.
            dgvInstListQuo.ClearSelected();
            // InitDgvInstListQuo rebuilds the columns and rows with the new settings.
            InitDgvInstListQuo();

            // Single selection is set after the rebuild. The F5 key and the hide menu item read
            // only SelectedRows[0].
            dgvInstListQuo.MultiSelect = false;
        }

        //更改GridView数据
        public void UpdateDgvInstListQuo(GoldMarket quo)
        {
        }

        #endregion


        /// <summary>
        /// Exposes the inner grid itself, so callers can read or change its rows and columns
        /// directly.
        /// </summary>
        public GridView GridView
        {
            get { return dgvInstListQuo; }
        }

        #region 当没有任何合约时，显示整个行情。

        /// <summary>
        /// 订阅请求
        /// </summary>
        public void AddRequst()
        {
            // 订阅自选合约（config.Insts，“#代码”连接）的行情，没有自选时订阅全部行情
            if (m_iSubscribeId == 0)
            {
                // Splitting config.Insts on '#' with empty entries removed turns "#A#B" into the
                // codes A and B. The request carries this control and Data.SubscribeId, and the id
                // QuoManager returns is kept so CancleRequst can delete it.
                m_iSubscribeId = QuoManager.AddReq(new DataUpdate
                {
                    bdataType = PublicLib.Struct.RequstType.DetailSUBSCRIBE, isSubscribe = true, iSubscribeId = Data.SubscribeId, Control = this,
                    ob = new Requst_0x21 { scode = PublicUnit.config.Insts.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries) }
                });
                // 同时下载最近的贵金属、外汇价格，定时器在每分钟第3秒保存
                Data.LoadMarketPriceInfo();
                Data.LoadForexPriceInfo();
                // The timer is static, so all instances share it. Only the first subscribing call
                // that finds it null creates it.
                if (timerSaveMarketPrice == null)
                {
                    timerSaveMarketPrice = new System.Windows.Forms.Timer { Interval = 1000, Enabled = true };
                    timerSaveMarketPrice.Tick += new EventHandler(timerSaveMarketPrice_Tick);
                }
            }
            // 表头在第一次请求时建立
            if (dgvInstListQuo.Columns.Count == 0)
                InitDgvInstListQuo();
            // The same fixed texts and the same row build as InitDgvInstListQuo, except that
            // column widths are not shared again after the rows are added.
            string noccurtext = "--";
            string nodecimaltext = "0.0";

            #region 初始化表格

            bool isOpen = false;

            // In trade mode the rows come from a new list: the user's instrument and those after
            // it; the global list is left as it is.
            IList<InstrumentObject> currentProductCollection = PublicUnit.currentProductCollection;

            // Without a user or a nowProduct, the global list is used unfiltered.
            if (PublicUnit.user != null && PublicUnit.nowProduct != null)
            {
                bool isTradeMode = false;
                currentProductCollection = new List<InstrumentObject>();

                foreach (var row in PublicUnit.currentProductCollection.ToList())
                {
                    if (!isTradeMode)
                    {
                        if (PublicUnit.StringToBytes(row.InstCode) ==
                            PublicUnit.StringToBytes(PublicUnit.user.InstCode))
                        {
                            isTradeMode = true;
                        }
                    }

                    if (isTradeMode)
                    {
                        currentProductCollection.Add(row);
                    }
                }
            }

            // A null or empty list leaves the current rows as they are.
            if (currentProductCollection != null && currentProductCollection.Count > 0)
            {
                dgvInstListQuo.Rows.Clear();
                foreach (InstrumentObject item in currentProductCollection)
                {
                    foreach (var q in PublicUnit.allQuos)
                    {
                        if (q == null) continue;
                        if (PublicUnit.StringToBytes(q.QuoInfo.InstCode) ==
                            PublicUnit.StringToBytes(item.InstCode))
                        {
                            if (q.QuoInfo.MarketState == EnumMarketState.Open)
                            {
                                isOpen = true;
                            }
                        }
                    }
                }

                // The filters are the same as in InitDgvInstListQuo. In the 行情 state nowProduct[0]
                // is read, so nowProduct must hold at least one element then.
                foreach (InstrumentObject item in currentProductCollection)
                {
                    if (item == null) continue;
                    if (item.Visibale.ToLower() == "false") continue;
                    if (PublicUnit.m_MenuState == InstumentClass.持仓查询) continue;
                    if (PublicUnit.m_MenuState != InstumentClass.设置 && PublicUnit.m_MenuState != InstumentClass.行情 &&
                        item.InstClass != PublicUnit.m_MenuState) continue;
                    // Both conditions must hold for the skip. When the first current product has
                    // any code other than "2181", "FUSORV9" is listed like any other instrument.
                    if (PublicUnit.m_MenuState == InstumentClass.行情 && PublicUnit.nowProduct[0].InstCode == "2181" &&
                        PublicUnit.StringToBytes(item.InstCode) == PublicUnit.StringToBytes("FUSORV9"))
                        continue;
                    foreach (var q in PublicUnit.allQuos)
                    {
                        if (q == null) continue;
                        if (PublicUnit.StringToBytes(q.QuoInfo.InstCode) == PublicUnit.StringToBytes(item.InstCode))
                        {
                            // Worked case for cells 16 and 17: dbSXJ 98, dbSJZSP 100 and dw 1 give
                            // cell 16 "-2" and cell 17 100 × (-0.02) = "-2%".
                            Row row = new Row(new object[]
                            {
                                item.InstName + "\r" + item.InstCode,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                "",
                                (item.Sctype != "2") ? q.QuoInfo.dbZGJ : item.dbZGJ,
                                (item.Sctype != "2") ? q.QuoInfo.dbZDJ : item.dbZDJ,
                                string.Format("{0}{1}", (q.QuoInfo.dbSJZSP), ""),
                                item.ztstate,
                                -1,
                                string.Format("{0}{1}", (q.QuoInfo.dbSXJ - q.QuoInfo.dbSJZSP), ""),
                                string.Format("{0}%", (item.dw >= 0 ? 100 : -100) *
                                                       ((q.QuoInfo.dbSJZSP == 0.0)
                                                           ? 0.0 : ((q.QuoInfo.dbSXJ - q.QuoInfo.dbSJZSP)/
                                                                    q.QuoInfo.dbSJZSP))),
                            }) {Tag = 0};

                            if (PublicUnit.m_MenuState == InstumentClass.行情)
                            {
                                row.ForeColor = dgvInstListQuo.DefaultCellStyle.ForeColor;
                                // Worked case: with QUOCLOSE off, dbSJZSP 0 and QUOLAST on, the
                                // left term is false, so column 0 is set to white and the row
                                // keeps the default colour. With QUOLAST off, the same row gets
                                // direction colours from comparing dbSXJ with 0.
                                if ((q.QuoInfo.dbSJZSP != 0 || !PublicUnit.QUOLAST) && !PublicUnit.QUOCLOSE)
                                {
                                    if (q.QuoInfo.dbSXJ > q.QuoInfo.dbSJZSP)
                                    {
                                        dgvInstListQuo.Columns[0].CellForeColor = Color.Red;
                                        row.ForeColor = Color.Red;
                                    }
                                    else if (q.QuoInfo.dbSXJ < q.QuoInfo.dbSJZSP)
                                    {
                                        dgvInstListQuo.Columns[0].CellForeColor = Color.Lime;
                                        row.ForeColor = Color.Lime;
                                    }
                                }
                                else
                                {
                                    dgvInstListQuo.Columns[0].CellForeColor = Color.White;
                                }
                            }
                            else
                            {
                                dgvInstListQuo.Columns[0].CellForeColor = Color.White;
                            }
                            dgvInstListQuo.Rows.Add(row);
                        }
                    }
                }

                // Same status-to-colour mapping as the first row build.
                foreach (Row r in dgvInstListQuo.Rows)
                {
                    if (r[10].Value != null)
                    {
                        switch (r[10].Value.ToString())
                        {
                            case "正常":
                                r.Foreground = Color.White;
                                break;
                            case "注意":
                                r.Foreground = Color.White;
                                break;
                            case "警示":
                                r.Foreground = Color.Yellow;
                                break;
                            case "强警示":
                                r.Foreground = Color.Yellow;
                                break;
                            case "限开仓":
                                r.Foreground = Color.Yellow;
                                break;
                            case "强平":
                                r.Foreground = Color.Yellow;
                                break;
                            case "部分平仓":
                                r.Foreground = Color.Yellow;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// 退订并请求
        /// </summary>
        public void CancleRequst()
        {
            // Deleting the subscription and zeroing the id lets the next AddRequst subscribe
            // again.
            QuoManager.DeleteReq(m_iSubscribeId);
            m_iSubscribeId = 0;
            string noccurtext = "--";
            string nodecimaltext = "0.0";

            #region 初始化表格

            bool isOpen = false;

            // Rebuilds the current product list from scratch for the menu state. In 范围合约 and 行情 it
            // is a copy of contractigList plus the user's instrument, so contractigList stays as it is.
            PublicLib.PublicUnit.currentProductCollection = new List<InstrumentObject>();

            // In 范围合约 the user's instrument is added without a guard, so a null PublicUnit.user
            // throws out of this method. In 行情 the same add sits inside a try, and a failure only
            // leaves the copy without that instrument.
            if (PublicUnit.m_MenuState == InstumentClass.范围合约)
            {
                PublicUnit.currentProductCollection = new List<InstrumentObject>(PublicUnit.contractigList);
                PublicUnit.currentProductCollection.Add(PublicUnit.user.InstObject);
            }
            else if (PublicUnit.m_MenuState == InstumentClass.行情)
            {
                PublicUnit.currentProductCollection = new List<InstrumentObject>(PublicUnit.contractigList);
                try
                {
                    PublicUnit.currentProductCollection.Add(PublicUnit.user.InstObject);
                }
                catch
                {
                }
            }
            else
            {
                // Other states share the productCollection list object itself, not a copy. Changes
                // made through currentProductCollection therefore also change productCollection.
                PublicUnit.currentProductCollection = PublicUnit.productCollection;
            }

            // Unlike the other two builds, this one has no trade-mode filter, so every instrument
            // of the rebuilt list can get a row.
            if (PublicUnit.currentProductCollection.Count > 0)
            {
                dgvInstListQuo.Rows.Clear();
                foreach (InstrumentObject item in PublicUnit.currentProductCollection)
                {
                    foreach (Quotation q in PublicUnit.allQuos)
                    {
                        if (q == null) continue;
                        if (PublicUnit.StringToBytes(q.QuoInfo.InstCode) ==
                            PublicUnit.StringToBytes(item.InstCode))
                        {
                            if (q.QuoInfo.MarketState == EnumMarketState.Open)
                            {
                                isOpen = true;
                            }
                        }
                    }
                }

                // Same filters, row values and per-row colour rules as AddRequst, applied to the
                // rebuilt global list.
                foreach (InstrumentObject item in PublicUnit.currentProductCollection)
                {
                    if (item == null) continue;
                    if (item.Visibale.ToLower() == "false") continue;
                    if (PublicUnit.m_MenuState == InstumentClass.持仓查询) continue;
                    if (PublicUnit.m_MenuState != InstumentClass.设置 && PublicUnit.m_MenuState != InstumentClass.行情 &&
                        item.InstClass != PublicUnit.m_MenuState) continue;
                    if (PublicUnit.m_MenuState == InstumentClass.行情 && PublicUnit.nowProduct[0].InstCode == "2181" &&
                        PublicUnit.StringToBytes(item.InstCode) == PublicUnit.StringToBytes("FUSORV9"))
                        continue;

                    foreach (Quotation q in PublicUnit.allQuos)
                    {
                        if (q == null) continue;
                        if (PublicUnit.StringToBytes(q.QuoInfo.InstCode) == PublicUnit.StringToBytes(item.InstCode))
                        {
                            Row row = new Row(new object[]
                            {
                                item.InstName + "\r" + item.InstCode,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                isOpen ? noccurtext : nodecimaltext,
                                "",
                                (item.Sctype != "2") ? q.QuoInfo.dbZGJ : item.dbZGJ,
                                (item.Sctype != "2") ? q.QuoInfo.dbZDJ : item.dbZDJ,
                                string.Format("{0}{1}", (q.QuoInfo.dbSJZSP), ""),
                                item.ztstate,
                                -1,
                                string.Format("{0}{1}", (q.QuoInfo.dbSXJ - q.QuoInfo.dbSJZSP), ""),
                                string.Format("{0}%", (item.dw >= 0 ? 100 : -100) *
                                                       ((q.QuoInfo.dbSJZSP == 0.0)
                                                           ? 0.0 : ((q.QuoInfo.dbSXJ - q.QuoInfo.dbSJZSP)/
                                                                    q.QuoInfo.dbSJZSP))),
                            }) {Tag = 0};

                            if (PublicUnit.m_MenuState == InstumentClass.行情)
                            {
                                // Here the starting row colour is white, not the configured quote
                                // text colour that the other two builds use.
                                row.ForeColor = Color.White;
                                if ((q.QuoInfo.dbSJZSP != 0 || !PublicUnit.QUOLAST) && !PublicUnit.QUOCLOSE)
                                {
                                    if (q.QuoInfo.dbSXJ > q.QuoInfo.dbSJZSP)
                                    {
                                        dgvInstListQuo.Columns[0].CellForeColor = Color.Red;
                                        row.ForeColor = Color.Red;
                                    }
                                    else if (q.QuoInfo.dbSXJ < q.QuoInfo.dbSJZSP)
                                    {
                                        dgvInstListQuo.Columns[0].CellForeColor = Color.Lime;
                                        row.ForeColor = Color.Lime;
                                    }
                                }
                                else
                                {
                                    dgvInstListQuo.Columns[0].CellForeColor = Color.White;
                                }
                            }
                            else
                            {
                                dgvInstListQuo.Columns[0].CellForeColor = Color.White;
                            }
                            dgvInstListQuo.Rows.Add(row);
                        }
                    }
                }
                // Same status-to-colour mapping as the other row builds.
                foreach (Row r in dgvInstListQuo.Rows)
                {
                    if (r[10].Value != null)
                    {
                        switch (r[10].Value.ToString())
                        {
                            case "正常":
                                r.Foreground = Color.White;
                                break;
                            case "注意":
                                r.Foreground = Color.White;
                                break;
                            case "警示":
                                r.Foreground = Color.Yellow;
                                break;
                            case "强警示":
                                r.Foreground = Color.Yellow;
                                break;
                            case "限开仓":
                                r.Foreground = Color.Yellow;
                                break;
                            case "强平":
                                r.Foreground = Color.Yellow;
                                break;
                            case "部分平仓":
                                r.Foreground = Color.Yellow;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Returns the handle captured on HandleCreated, or IntPtr.Zero before that.
        /// </summary>
        public IntPtr GetHandle()
        {
            return m_handle;
        }

        public string GetText()
        {
            return null;
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The code is the decimal text of the LParam value; for example, an LParam of 42 gives
            // "42". Notify compares that text with instrument codes.
            string code = m.LParam.ToString();
            // Only this message id is handled. base.WndProc still runs for every message, handled
            // or not.
            if (m.Msg == 0x0010019)
            {
                lock (m_obLock)
                {
                    // Only WParam 0 triggers Notify; every other WParam value is ignored while the
                    // lock is held.
                    switch (m.WParam.ToInt32())
                    {
                        case 0:
                            Notify(code);
                            break;
                        default:
                            break;
                    }
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Removes the first row whose Tag equals iTag. Equals compares the boxed ints by value,
        /// and every row built in this class carries Tag 0. First throws InvalidOperationException
        /// when no row matches, and nothing here catches it.
        /// </summary>
        public void CancleRequst(int iTag)
        {
            dgvInstListQuo.Rows.Remove(dgvInstListQuo.Rows.Where(r => Equals(r.Tag, iTag)).First());
        }

        /// <summary>
        /// The cast throws InvalidCastException when ob is not an
        /// ObservableCollection&lt;Quotation&gt;. A null ob is stored as null.
        /// </summary>
        public void SetM(object ob)
        {
            PublicUnit.allQuos = (ObservableCollection<Quotation>) ob;
            // 首次收到行情时建行，之后逐行刷新
            if (dgvInstListQuo.Rows.Count == 0)
                AddRequst();
            // Walks a copy of the rows and calls Notify with each row's code, taken as index 1 of
            // PublicUnit.fromMarket on cell 0. Every listed instrument is then refreshed from the
            // new quotes.
            foreach (Row r in dgvInstListQuo.Rows.ToList())
                Notify(PublicUnit.fromMarket(r.Cells[0].Value.ToString())[1]);
        }

        #region 颜色和图标维护信息

        string[] datafileA = {"白色", "淡蓝", "淡绿", "黄色", "橙色", "品红", "红色"};
        private string sColumnName;

        /// <summary>
        /// Reads the selected row's cell 0, splits it at '\r' and looks the code up in
        /// currentProductCollection. Any exception, such as a cell without a '\r' part, is
        /// swallowed.
        /// </summary>
        private void dgvInstListQuo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dgvInstListQuo.SelectedRows.Length == 0) return;
            if (dgvInstListQuo.SelectedRows[0].Index == -1) return;
            try
            {
                object instObject =
                    dgvInstListQuo.Rows[dgvInstListQuo.SelectedRows[0].Index].Cells[0].Value;
                if (instObject == null) return;
                string[] instName = instObject.ToString().Split('\r');
                foreach (InstrumentObject inst in PublicUnit.currentProductCollection)
                {
                    if (PublicUnit.StringToBytes(inst.InstCode) == PublicUnit.StringToBytes(instName[1]))
                    {
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// When PublicUnit.IsTest is set, the code is only recorded. Otherwise the first quote in
        /// allQuos with this code drives the update, and the quote loop breaks after it. An unknown
        /// code changes no rows but still reaches the redQuo push at the end. Every exception is
        /// swallowed, so a failure part way through leaves the rows partly updated.
        /// </summary>
        public void Notify(string code)
        {
            try
            {
                if (PublicUnit.IsTest != null)
                {
                    m_selectedCode = code;
                }
                else
                {
                    foreach (Quotation q in PublicUnit.allQuos)
                    {
                        if (PublicUnit.StringToBytes(q.QuoInfo.InstCode) == PublicUnit.StringToBytes(code))
                        {
                            m_selectedCode = code;

                            #region

                            // Every product whose converted code matches is processed, so a code
                            // listed twice updates its rows twice.
                            foreach (InstrumentObject item in PublicUnit.currentProductCollection)
                            {
                                // The instrument code is converted with Utf8ToGB2312 before
                                // comparing, while the grid code in cell 0 is compared as stored.
                                if (PublicUnit.StringToBytes(PublicUnit.Utf8ToGB2312(item.InstCode)) ==
                                    PublicUnit.StringToBytes(code))
                                {
                                    // Rows are matched by comparing the text after '\r' in cell 0
                                    // with the code as a plain string. A cell 0 without '\r'
                                    // throws, and the outer catch ends Notify.
                                    foreach (Row r in dgvInstListQuo.Rows)
                                    {
                                        if (r == null) continue;
                                        if (r.Cells[0].Value == null) continue;
                                        if (r.Cells[0].Value.ToString().Split('\r')[1] == code)
                                        {
                                            // Cell values are rewritten only when
                                            // PublicUnit.isTradeEveryDay is false. Colours, limits
                                            // and the quoterView feed run either way.
                                            if (!PublicUnit.isTradeEveryDay)
                                            {
                                                string noccurtext = "--";
                                                string nodecimaltext = "0.0";
                                                // Here isOpen is per instrument, unlike the
                                                // grid-wide flag of the row builds, so one row can
                                                // show "--" while another shows "0.0".
                                                bool isOpen = false;
                                                if (q.QuoInfo.MarketState == EnumMarketState.Open)
                                                {
                                                    isOpen = true;
                                                }
                                                r.Margin = new Margin(2, 2, 2, 2);
                                                double zf;
                                                // zf is the base for both change cells: ClosePrice
                                                // from RecvRtnMarketData in the first branch, and
                                                // dbSXJ in the other.
                                                if (q.QuoInfo.dbSJZSP != null)
                                                {
                                                    zf = (double) q.RecvRtnMarketData.ClosePrice;
                                                }
                                                else
                                                {
                                                    zf = q.QuoInfo.dbSXJ;
                                                }

                                                r.Cells[1].Value = isOpen ? noccurtext : nodecimaltext;
                                                r.Cells[2].Value = isOpen ? noccurtext : nodecimaltext;
                                                r.Cells[3].Value = isOpen ? noccurtext : nodecimaltext;
                                                r.Cells[4].Value = isOpen ? noccurtext : nodecimaltext;
                                                r.Cells[5].Value = isOpen ? noccurtext : nodecimaltext;
                                                r.Cells[6].Value = isOpen ? noccurtext : nodecimaltext;
                                                r.Cells[7].Value = isOpen ? noccurtext : nodecimaltext;
                                                r.Cells[8].Value = isOpen ? noccurtext : nodecimaltext;
                                                r.Cells[9].Value = isOpen ? noccurtext : nodecimaltext;
                                                r.Cells[10].Value = "";
                                                // Cells 11 and 12 follow the same Sctype "2" rule as
                                                // the row builds, but now take HighestPrice and
                                                // LowestPrice from RecvRtnMarketData, as text.
                                                r.Cells[11].Value = (item.Sctype != "2") ? q.RecvRtnMarketData.HighestPrice.ToString() : item.dbZGJ.ToString();
                                                r.Cells[12].Value = (item.Sctype != "2") ? q.RecvRtnMarketData.LowestPrice.ToString() : item.dbZDJ.ToString();
                                                r.Cells[13].Value = q.RecvRtnMarketData.ClosePrice.ToString();
                                                r.Cells[14].Value = item.ztstate;
                                                r.Cells[15].Value = -1;
                                                // Example: LastPrice 105 and zf 100 give cell 16 =
                                                // 5, and with dw 0 cell 17 = 100 × 5 / 100 = 5. Cell
                                                // 17 is now a number, not the "%" text the builds
                                                // write, and a zf of 0 gives 0.
                                                r.Cells[16].Value = q.RecvRtnMarketData.LastPrice - zf;
                                                r.Cells[16].Tag = 0;
                                                r.Cells[17].Value = (item.dw >= 0 ? 100 : -100)*(zf == 0
                                                    ? 0
                                                    : ((q.RecvRtnMarketData.LastPrice - zf)/zf));
                                            }
                                            // In 行情, with direction colours enabled by the same
                                            // condition as the builds, a rising row gets red
                                            // selection text and a falling row gets lime, both on
                                            // a 64,64,64 grey selection background. The inner
                                            // checks write only when a value differs. Otherwise
                                            // the row and selection text turn white.
                                            if (PublicLib.PublicUnit.m_MenuState == InstumentClass.行情)
                                            {
                                                if ((q.QuoInfo.dbSJZSP != 0 || !PublicUnit.QUOLAST) &&
                                                    !PublicUnit.QUOCLOSE)
                                                {
                                                    if (q.QuoInfo.dbSXJ > q.QuoInfo.dbSJZSP)
                                                    {
                                                        if (
                                                            r.SelectionBackground != System.Drawing.Color.FromArgb(64, 64, 64) ||
                                                            r.SelectionForeground != Color.Red)
                                                        {
                                                            r.SelectionBackground =
                                                                System.Drawing.Color.FromArgb(64, 64, 64);
                                                            r.SelectionForeground = Color.Red;
                                                        }
                                                    }
                                                    else if (q.QuoInfo.dbSXJ < q.QuoInfo.dbSJZSP)
                                                    {
                                                        if (r.SelectionBackground !=
                                                            System.Drawing.Color.FromArgb(64, 64, 64) ||
                                                            r.SelectionForeground != Color.Lime)
                                                        {
                                                            r.SelectionBackground =
                                                                System.Drawing.Color.FromArgb(64, 64, 64);
                                                            r.SelectionForeground = Color.Lime;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (r.ForeColor != Color.White)
                                                    {
                                                        r.ForeColor = Color.White;
                                                        r.SelectionForeColor = Color.White;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (r.ForeColor != Color.White)
                                                {
                                                    r.ForeColor = Color.White;
                                                    r.SelectionForeColor = Color.White;
                                                }
                                            }
                                            // A null cell 10 throws on ToString and ends Notify
                                            // through the outer catch. Otherwise the mapping
                                            // matches the row builds.
                                            switch (r[10].Value.ToString())
                                            {
                                                case "正常":
                                                    r.Foreground = Color.White;
                                                    break;
                                                case "注意":
                                                    r.Foreground = Color.White;
                                                    break;
                                                case "警示":
                                                    r.Foreground = Color.Yellow;
                                                    break;
                                                case "强警示":
                                                    r.Foreground = Color.Yellow;
                                                    break;
                                                case "限开仓":
                                                    r.Foreground = Color.Yellow;
                                                    break;
                                                case "强平":
                                                    r.Foreground = Color.Yellow;
                                                    break;
                                                case "部分平仓":
                                                    r.Foreground = Color.Yellow;
                                                    break;
                                                default:
                                                    break;
                                            }

                                            try
                                            {
                                                // Strictly between tgOpenTime and tgCloseTime, the
                                                // limits come from PublicUnit.listcode; outside that
                                                // window they come from the item's dbZDJ and dbZGJ.
                                                // A failure here, in the limits or in redQuo, is
                                                // caught locally so the quoterView update below
                                                // still runs.
                                                if (DateTime.Now.TimeOfDay > PublicUnit.tgOpenTime &&
                                                    DateTime.Now.TimeOfDay < PublicUnit.tgCloseTime)
                                                {
                                                    // The position found in currentProductCollection, by
                                                    // code match and SType "贵", is used directly as an
                                                    // index into listcode, so this path relies on the
                                                    // two lists sharing positions. When no such product
                                                    // exists, listcode is searched by InsID instead.
                                                    int i =
                                                        PublicUnit.currentProductCollection.FindIndex(
                                                            a => a.InstCode == code && a.SType == "贵");
                                                    if (i >= 0)
                                                    {
                                                        q.RecvRtnMarketData.LowerLimitPrice =
                                                            Convert.ToDecimal(
                                                                PublicUnit.listcode[i].PriceLow);
                                                        q.RecvRtnMarketData.UpperLimitPrice =
                                                            Convert.ToDecimal(PublicUnit.listcode[i].PriceHigh);
                                                    }
                                                    else
                                                    {
                                                        int j =
                                                            PublicUnit.listcode.FindIndex(
                                                                a => a.InsID == code);
                                                        if (j >= 0)
                                                        {
                                                            q.RecvRtnMarketData.LowerLimitPrice =
                                                                Convert.ToDecimal(
                                                                    PublicUnit.listcode[j].PriceLow);
                                                            q.RecvRtnMarketData.UpperLimitPrice =
                                                                Convert.ToDecimal(
                                                                    PublicUnit.listcode[j].PriceHigh);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (Convert.ToDecimal(item.dbZGJ) != null)
                                                    {
                                                        q.RecvRtnMarketData.LowerLimitPrice =
                                                            Convert.ToDecimal(item.dbZDJ);
                                                        q.RecvRtnMarketData.UpperLimitPrice =
                                                            Convert.ToDecimal(item.dbZGJ);
                                                    }
                                                }

                                                // redQuo becomes the quote of the product one
                                                // position after this row's grid index in
                                                // currentProductCollection. For example, row index 2
                                                // reads currentProductCollection[3], but only when
                                                // the list has more than 3 entries; otherwise redQuo
                                                // keeps its previous value.
                                                int quoIndex = r.Index + 1;
                                                if (PublicUnit.currentProductCollection.Count > quoIndex)
                                                {
                                                    PublicUnit.redQuo =
                                                        PublicUnit.allQuos.FirstOrDefault(
                                                            a =>
                                                                PublicUnit.StringToBytes(a.QuoInfo.InstCode) ==
                                                                PublicUnit.StringToBytes(
                                                                    PublicUnit.currentProductCollection[quoIndex].InstCode));
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            #region MyRegion

                                            if (PublicLib.PublicUnit.m_MenuState == InstumentClass.行情)
                                            {
                                                // The shared lock object is created on first use,
                                                // then held while quoterView is flagged and fed.
                                                if (ConsultPublic.objLock == null)
                                                    ConsultPublic.objLock = new object();
                                                lock (ConsultPublic.objLock)
                                                {
                                                    // A hidden quoterView gets only m_TimerShow set. It
                                                    // is fed the quote only when its InstCode equals
                                                    // m_selectedCode, which this call has just set to
                                                    // code.
                                                    if (!PublicUnit.quoterView.Visible)
                                                        PublicUnit.quoterView.m_TimerShow = true;
                                                    if (PublicUnit.StringToBytes(PublicUnit.quoterView.InstCode) ==
                                                        PublicUnit.StringToBytes(m_selectedCode))
                                                    {
                                                        // A new GoldMarket carries this quote's
                                                        // RecvRtnMarketData and QuoInfo into
                                                        // quoterView.QuoCurrent, with m_TimerQuo set before
                                                        // that assignment.
                                                        GoldMarket j = new GoldMarket();
                                                        j.RecvRtnMarketData = q.RecvRtnMarketData;
                                                        j.QuoInfo = q.QuoInfo;
                                                        PublicUnit.quoterView.m_TimerQuo = true;
                                                        PublicUnit.quoterView.QuoCurrent = j;
                                                    }
                                                }
                                            }

                                            #endregion
                                        }
                                    }
                                }
                            }

                            #endregion

                            break;
                        }
                    }
                }
                // Runs after the loops on every non-test call. It sends the shared redQuo's code,
                // upper limit, lower limit and last price, converted to double through their text
                // form, to m_QuoteForm, then has the form set its colour.
                if (PublicUnit.redQuo != null)
                {
                    PublicUnit.m_QuoteForm.SetRedQuo_Text(PublicUnit.redQuo.QuoInfo.InstCode,
                        Convert.ToDouble(PublicUnit.redQuo.RecvRtnMarketData.UpperLimitPrice
                            .ToString()),
                        Convert.ToDouble(PublicUnit.redQuo.RecvRtnMarketData.LowerLimitPrice
                            .ToString()),
                        Convert.ToDouble(PublicUnit.redQuo.RecvRtnMarketData.LastPrice
                            .ToString()));
                    PublicUnit.m_QuoteForm.SetRedQuo_Color();
                }
            }
            catch
            {
            }
        }

        #endregion

        #region ISubject成员

        /// <summary>
        /// Adds the observer without checking for duplicates.
        /// </summary>
        public void Attach(IObserver observer)
        {
            m_subjects.Add(observer);
        }

        public void Detach(IObserver observer)
        {
            m_subjects.Remove(observer);
        }

        #endregion

        /// <summary>
        /// F5 with a selected row stores that row's cell 0 text, name and code joined by '\r', in
        /// requstCode1, sets requstCode to OpenCode and opens userForm modally. The method
        /// continues only after that dialog closes.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (keyData == Keys.F5 && dgvInstListQuo.SelectedRows.Length > 0)
            {
                PublicUnit.requstCode1 = dgvInstListQuo.SelectedRows[0].Cells[0].Value.ToString();
                PublicUnit.requstCode = PublicUnit.OpenCode;
                PublicUnit.userForm.ShowDialog();
            }

            // Every key then goes on to the base class, so shortcuts and navigation keep working.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Static, so there is one timer for every instance, created by the first subscribing
        /// AddRequst that finds it null.
        /// </summary>
        private static System.Windows.Forms.Timer timerSaveMarketPrice;
            // Timer for saving opening/closing price

        static void timerSaveMarketPrice_Tick(object sender, EventArgs e)
        {
            // The timer ticks every 1000 ms, and only a tick landing on second 3 saves, which
            // gives about one save a minute.
            if (DateTime.Now.Second == 3)
            {
                PublicUnit.SaveMarketPrice();
            }
        }

        /// <summary>
        /// Only a right-button double-click does anything. It opens the config dialog on 品种设置, just
        /// like the 配置 menu item.
        /// </summary>
        private void dgvInstListQuo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                //右击双击有合约双击则弹出品种设置
                config.ShowType = ConfigDialog.ConfigType.品种设置;

                if (config.ShowDialog() != DialogResult.OK) return;
                if (UpdateConfigEvent != null)
                {
                    UpdateConfigEvent(this);
                }
                return;
            }
        }

        private void dgvInstListQuo_MouseDown(object sender, MouseEventArgs e)
        {
            // A left press needs an existing selection, and both the hit-test row and the column
            // from GetColumnIndex must be valid before the hide item's text is touched.
            if (e.Button == MouseButtons.Left)
            {
                if (dgvInstListQuo.SelectedRows.Length == 0) return;
                if (dgvInstListQuo.SelectedRows[0].Index == -1) return;
                var mouseDownHitTestInfo = dgvInstListQuo.HitTest(e.X, e.Y);

                int rowIndex = mouseDownHitTestInfo.RowIndex;
                int columnIndex = GetColumnIndex(e.X);

                if (rowIndex < 0 || columnIndex < 0) return; // 以防点击到标题

                int instListQuoCount = dgvInstListQuo.RowCount;
                // --instListQuoCount lowers the bound to RowCount - 1, so with 5 rows only
                // rowIndex 4 qualifies. Only a press on the last row, in the column
                // Columns.IndexOf(tsmiHideColumn.Tag) returns, copies that column's header text
                // into the item; any other press clears the text.
                if (rowIndex >= --instListQuoCount &&
                    columnIndex == dgvInstListQuo.Columns.IndexOf(tsmiHideColumn.Tag))
                {
                    tsmiHideColumn.Text = dgvInstListQuo.Columns[columnIndex].HeaderText;
                }
                else
                {
                    tsmiHideColumn.Text = "";
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A press off the rows or columns shows only the 配置 item. A press on a row shows
                // only the hide item.
                var mouseDownHitTestInfo = dgvInstListQuo.HitTest(e.X, e.Y);
                int columnIndex = GetColumnIndex(e.X);

                if (mouseDownHitTestInfo.RowIndex == -1 || columnIndex == -1)
                {
                    ntMenuStrip.Items["配置ToolStripMenuItem"].Visible = true;
                    ntMenuStrip.Items["配置ToolStripMenuItem"].Enabled = true;
                    ntMenuStrip.Items["tsmiHideColumn"].Visible = false;
                    ntMenuStrip.Items["tsmiHideColumn"].Enabled = false;
                    return;
                }

                // The row under the cursor becomes the selection, and that is the row
                // tsmiHideColumn_Click later removes.
                if(mouseDownHitTestInfo.RowIndex != dgvInstListQuo.SelectedIndex)
                {
                    dgvInstListQuo.Select(mouseDownHitTestInfo.RowIndex);
                }
                ntMenuStrip.Items["配置ToolStripMenuItem"].Visible = false;
                ntMenuStrip.Items["配置ToolStripMenuItem"].Enabled = false;
                ntMenuStrip.Items["tsmiHideColumn"].Visible = true;
                ntMenuStrip.Items["tsmiHideColumn"].Enabled = true;
                // sColumnName is set only here, so tsmiHideColumn_Click acts only after a
                // right-click on a row.
                sColumnName = "合约";
                if (!Login.IsTrade) //产权单位登录是，默认合约设置
                {
                    // Together with the check below, a null LastProduct gets the same default name
                    // whether Login.IsTrade is true or false. A non-null value is kept.
                    PublicUnit.config.LastProduct = PublicUnit.config.LastProduct ?? "白银T+D";
                }
                
                if (Login.IsTrade && PublicUnit.config.LastProduct == null)   //关闭客户端时，为空
                {
                    PublicUnit.config.LastProduct = "白银T+D";
                }
                
            }
        }

        /// <summary>
        /// Walks the column widths from the left edge and returns the column that contains x,
        /// counting a boundary pixel to the left column. With widths 105, 60 and 60: x 50 and x 105
        /// give 0, x 130 gives 1, x 200 or any x past the right edge gives 2, and x 0 gives -1.
        /// </summary>
        private int GetColumnIndex(int pos)
        {
            int startIndex = 0;

            for (int i = 0; i < dgvInstListQuo.Columns.Count; i++)
            {
                if (pos > startIndex)
                {
                    startIndex += dgvInstListQuo.Columns[i].Width;
                }
                else
                {
                    return i - 1;
                }
            }

            return dgvInstListQuo.Columns.Count - 1;
        }

        /// <summary>
        /// Removes the selected row's instrument from the saved list and from the grid, but only
        /// when sColumnName is "合约". The code is taken as index 1 of PublicUnit.fromMarket on cell
        /// 0.
        /// </summary>
        private void tsmiHideColumn_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvInstListQuo.SelectedRows.Length == 0)
                {
                    return;
                }

                Row dgvRow = dgvInstListQuo.SelectedRows[0];
                if (sColumnName == "合约")
                {
                    string[] instName = PublicUnit.fromMarket(dgvRow.Cells[0].Value.ToString());
                    // Fewer than two parts means no code could be taken from cell 0, and nothing
                    // changes.
                    if (instName.Length > 1)
                    {
                        //归档设置控件
                        PublicUnit.config.Insts = PublicUnit.config.Insts.Replace("#" + instName[1], "");

                        // Replace drops every "#code" occurrence from config.Insts. The grid then
                        // loses only the first row with that code, and Refresh repaints it.
                        if (
                            dgvInstListQuo.Rows.Where(
                                r => instName[1] == PublicUnit.fromMarket(r.Cells[0].Value.ToString())[1]).Count() > 0)
                        {
                            dgvInstListQuo.Rows.Remove(
                                dgvInstListQuo.Rows.Where(
                                    r => instName[1] == PublicUnit.fromMarket(r.Cells[0].Value.ToString())[1]).First());
                            dgvInstListQuo.Refresh();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a row whose cell 0 is null, is logged with an empty message
                // together with the exception.
                LogHelper.GetLogger().WriteLog("", ex);
            }
        }

        /// <summary>
        /// Disposes the designer components container when disposing, then runs the base Control
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two context menus. ntMenuStrip, holding 配置 and the hide item, is attached to the
        /// grid; contextMenuStrip1 holds the 自选 item. The grid fills the control, and layout is
        /// suspended while the items are added, then resumed without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            dgvInstListQuo = new GridView();
            ntMenuStrip = new NTContextMenuStrip();
            配置ToolStripMenuItem = new ToolStripMenuItem();
            tsmiHideColumn = new ToolStripMenuItem();
            contextMenuStrip1 = new NTContextMenuStrip();
            tmiZX = new ToolStripMenuItem();
            ntMenuStrip.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // ntMenuStrip
            // 
            ntMenuStrip.Items.AddRange(new ToolStripItem[] {配置ToolStripMenuItem, tsmiHideColumn});
            ntMenuStrip.Name = "ntMenuStrip";
            // 
            // 配置ToolStripMenuItem
            // 
            配置ToolStripMenuItem.Name = "配置ToolStripMenuItem";
            配置ToolStripMenuItem.Text = "配置";
            配置ToolStripMenuItem.Click += new EventHandler(配置ToolStripMenuItem_Click);
            // 
            // tsmiHideColumn
            // 
            tsmiHideColumn.Name = "tsmiHideColumn";
            tsmiHideColumn.Click += new EventHandler(tsmiHideColumn_Click);
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {tmiZX});
            contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // tmiZX
            // 
            tmiZX.Name = "tmiZX";
            tmiZX.Text = "自选";
            tmiZX.Click += new EventHandler(tmiZX_Click);
            // 
            // dgvInstListQuo
            // 
            dgvInstListQuo.ContextMenuStrip = ntMenuStrip;
            dgvInstListQuo.Dock = DockStyle.Fill;
            dgvInstListQuo.Name = "dgvInstListQuo";
            // 
            // 自选Control
            // 
            Controls.Add(dgvInstListQuo);
            ntMenuStrip.ResumeLayout(false);
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
