/*
 * Shows precious-metal contracts in a grid, reports the user's chosen contract to attached
 * observers, and records hidden columns in a config file. A quote request made in AddRequst is
 * released in CancleRequst. SetM fills the grid from a sequence of quotations, adding each
 * instrument code once through goodDictionary, then reloads the saved market list if it is empty
 * and tags rows in RefreshUIData. A left click runs the selection handler, which calls Notify,
 * which updates every observer. The config dialog's update event clears the grid and refills it
 * from PublicUnit.allQuos. The static listGridView and timer are shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CalroVel.UI.Grid;
using System.Threading;
using CalroVel.UI;
using System.Reflection;
using CalroVel.Engine.GoldTrade.Framework;
using PublicLib;
using CalroVel.Engine.GoldTrade.Service;
using CalroVel.Engine.GoldTrade.View.NTDialog;


namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    /// <summary>
    /// 合约代码列表
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public partial class 合约代码Control : Control, IintPtr, ISubject
    {
        /// <summary>
        /// 用来存储所有的MessageString类型的对象，MessageStringArithmeticForNormal中注册的时候用来增加对象，Dispose中用来移除对象
        /// </summary>

        private static readonly List<GridView> listGridView = new List<GridView>();

        public delegate void UpdateConfigHandle();

        public event UpdateConfigHandle UpdateConfigEvent;

        UpdateConfigHandle bv;
        /// <summary>
        /// Holds the ConfigDialog while it is shown; non-null means the dialog is up, so a second
        /// menu click restores its window instead of opening another.
        /// </summary>
        ConfigDialog config;
        readonly FontConverter fc = new FontConverter();
        /// <summary>
        /// Maps instrument code to its grid row so SetM adds each code once; InitDgvInstListQuo
        /// clears it along with the rows so codes can be added again.
        /// </summary>
        readonly IDictionary<String, Row> goodDictionary = new Dictionary<String, Row>();

        /// <summary>
        /// 保存行情采集信息
        /// </summary>
        readonly List<Q_Index> m_listCode = new List<Q_Index>();
        readonly List<Q_Index> m_OldlistCode = new List<Q_Index>();
        /// <summary>
        /// Returned by GetHandle and compared with 1 in ProcessCmdKey to decide whether Ctrl+D is
        /// swallowed.
        /// </summary>
        IntPtr m_handle;
        /// <summary>
        /// Observers updated by Notify; Attach keeps duplicates out.
        /// </summary>
        readonly IList<IObserver> m_subjects = new List<IObserver>();
        /// <summary>
        /// Last code passed on by Notify; null until the first selection, and UpdateDgvInstListQuo
        /// does nothing while it is null or empty.
        /// </summary>
        string m_selectedCode;
        /// <summary>
        /// Guards the snapshots of m_listCode and the broadcast price source list.
        /// </summary>
        readonly Object m_obLock = new Object();
        readonly Object[,] columnstyle;
        /// <summary>
        /// Name of the column under the last right click, set in MouseDown and read by
        /// tsmiHideColumn_Click.
        /// </summary>
        string sColumnName = null;
        /// <summary>
        /// Zero means no live subscription; AddRequst subscribes only while it is zero and
        /// CancleRequst sets it back to zero.
        /// </summary>
        int m_iSubscribeId;

        private System.ComponentModel.IContainer components = null;
        private NTContextMenuStrip contextMenuStrip1;
        private GridView dgvInstListQuo;
        private System.Windows.Forms.ToolStripMenuItem 配置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tmiZX;
        private System.Windows.Forms.ToolStripMenuItem tsmiHideColumn;
        private NTContextMenuStrip ntMenuStrip;

        #region 右键菜单
        private void 配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal, so config is non-null only during that call; the else branch
            // restores the window of a dialog that is still open.
            if (config == null)
            {
                config = new ConfigDialog(ConfigDialog.ConfigType.list);
                config.UpdateUIEvent += new ConfigDialog.UpdateUIHandle(config_UpdateUIEvent);
                DialogResult result = config.ShowDialog();
                // Both branches dispose and clear the field in the same way, so any result leaves
                // config null and the next click builds a fresh dialog.
                if (result == DialogResult.OK || result == DialogResult.Cancel)
                {
                    config.Dispose();
                    config.Close();
                    config = null;
                    return;
                }
                else
                {
                    config.Dispose();
                    config.Close();
                    config = null;
                    return;
                }
            }
            else
                config.WindowState = FormWindowState.Normal;
        }
        private void tmiZX_Click(object sender, EventArgs e)
        {
            List<string> listDomain = new List<string>();
            if (listDomain != null)
            {
                // Under PageData.lockSelectedGold, replaces the shared list with the colGoodsCode
                // value of every selected row, so readers holding that lock never see a
                // half-filled list.
                lock (PageData.lockSelectedGold)
                {
                    PageData.m_listCode.Clear();
                    foreach (Row row in dgvInstListQuo.SelectedRows)
                    {
                        PageData.m_listCode.Add(row.Cells["colGoodsCode"].Value.ToString());
                    }
                }
            }
        }
        #endregion

        public string SelectedCode
        {
            get
            {
                return m_selectedCode;
            }
        }


        /// <summary>
        /// Static and shared by all instances; CancleRequst(int) creates it, and its own tick or
        /// HandleDestroyed disposes it.
        /// </summary>
        private static System.Windows.Forms.Timer timerSaveMarketPrice;

        /// <summary>
        /// 合约行情
        /// </summary>
        /// 
        public 合约代码Control()
        {
            InitializeComponent();

            // HandleCreated registers the grid with ControlCollectors, HandleDestroyed disposes
            // the shared timer, and Disposed cancels the quote subscription.
            this.HandleCreated += new EventHandler(合约代码Control_HandleCreated);
            this.HandleDestroyed += new EventHandler(合约代码Control_HandleDestroyed);
            this.Disposed += new EventHandler(合约代码Control_Disposed);

            // If the market dictionary is still empty at this point, nothing is kept; SetM calls
            // this again while m_listCode stays empty.
            LoadMarketSelectList();
        }

        /// <summary>
        /// 读入市场选择表（合约表到达之前读到的为空，到达后再读）
        /// </summary>
        private void LoadMarketSelectList()
        {
            try
            {

                // Each line of the file is a market code, and only codes already present as keys
                // of PageData.dictionaryMarkets are kept. Any exception is swallowed, which can
                // leave the list partly filled.
                if (File.Exists(PFConfig.Config_MarketSelectList))
                {
                    using (StreamReader reader = new StreamReader(PFConfig.Config_MarketSelectList))
                    {
                        string str = null;
                        while ((str = reader.ReadLine()) != null)
                        {
                            Q_Index key = new Q_Index();
                            key.Market = str;
                            if (PageData.dictionaryMarkets.ContainsKey(key))
                            {
                                m_listCode.Add(key);
                            }
                        }
                        reader.Close();
                    }
                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// 刷新界面数据显示
        /// </summary>
        public void RefreshUIData()
        {
            try
            {
                List<Q_Index> listCode;
                IList<Q_Index> listBroadcastPriceSource;
                Dictionary<Q_Index, ExchangeTimer> dictionaryMarketForOptions;
                Dictionary<Q_Index, HQ_StaticData> dictionaryMarkets;
                Dictionary<Q_Index, Market_Broadcast> dictionaryMarketSource;
                Dictionary<Q_Index, GoldMarket> dictionaryMarketSourceMarche;


                // Each shared collection is copied under its own lock, so the loop below works on
                // stable snapshots without holding any lock while it touches the grid.
                lock (m_obLock)
                {
                    listCode = new List<Q_Index>(m_listCode);
                    listBroadcastPriceSource = new List<Q_Index>(PageData.m_broadcastPriceSource);
                }
                lock (PageData.lockDictMarket)
                {
                    dictionaryMarketForOptions = new Dictionary<Q_Index, ExchangeTimer>(PageData.dictionaryMarketForOptions);
                    dictionaryMarkets = new Dictionary<Q_Index, HQ_StaticData>(PageData.dictionaryMarkets);
                }
                lock (PageData.lockDictionaryMarketSource)
                {
                    dictionaryMarketSource = new Dictionary<Q_Index, Market_Broadcast>(PageData.dictionaryMarketSource);
                }
                lock (PageData.lockDictionaryMarketSourceMarche)
                {
                    dictionaryMarketSourceMarche = new Dictionary<Q_Index, GoldMarket>(PageData.dictionaryMarketSourceMarche);
                }


                // Stores in each row's colDelete Tag the Q_Index whose Market equals the row's
                // colMarketCode. With duplicates the last match wins, and a row with no match
                // keeps its old Tag. A null cell value throws, is logged, and leaves the remaining
                // rows untouched.
                foreach (Row row in dgvInstListQuo.Rows)
                {


                    string marketCode = row.Cells["colMarketCode"].Value.ToString();
                    foreach (var item in listCode)
                    {
                        if (marketCode == item.Market)
                        {
                            row.Cells["colDelete"].Tag = item;

                        }
                    }
                }
            }
            catch (Exception ee)
            {
                PFLog.Log.Error("合约代码界面绑定数据错误", ee);
            }
        }

        private void GridView_ColumnWidthChanged(int nIndex, int nWidth)
        {
            try
            {
                // Returns early only when there is no user framework; the width is not stored
                // anywhere.
                if (PublicLib.PFConfig.User_Framework == null)
                    return;
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Static because it touches only the static timer; disposing it here keeps a pending tick
        /// from running once the handle is gone.
        /// </summary>
        private static void 合约代码Control_HandleDestroyed(object sender, EventArgs e)
        {
            try
            {
                if (timerSaveMarketPrice != null)
                {
                    timerSaveMarketPrice.Dispose();
                    timerSaveMarketPrice = null;
                }
            }
            catch { }
        }

        private void 合约代码Control_Disposed(object sender, EventArgs e)
        {
            CancleRequst();
        }
      
        private void 合约代码Control_HandleCreated(object sender, EventArgs e)
        {
            //界面过滤表中添加界面
            PublicLib.ControlCollectors.AddMessageString(this, listGridView);
        }


        /// <summary>
        /// 初始化表格
        /// </summary>
        public void InitDgvInstListQuo()
        {
            try
            {
                // Scroll position and current cell are reset before the rows are cleared;
                // goodDictionary is cleared too, so SetM treats every code as new.
                dgvInstListQuo.FirstDisplayedScrollingRowIndex = 0;
                dgvInstListQuo.ClearCurrentCell();
                dgvInstListQuo.Rows.Clear();
                goodDictionary.Clear();

                // The font file's first line names the font family, while size and style come from
                // the global config. Any failure leaves the previous font in place.
                if (File.Exists(PFConfig.Config_Font))
                {
                    using (StreamReader reader = new StreamReader(PFConfig.Config_Font))
                    {
                        Font font = new Font(reader.ReadLine(), PublicVariable.GlobleConfig.FontSize_DataGrid, PublicVariable.GlobleConfig.FontStyle_DataGrid, GraphicsUnit.Point);
                        this.dgvInstListQuo.DefaultCellStyle.Font = font;
                        reader.Close();
                    }

                }
            }
            catch { }
        }

        public void config_UpdateUIEvent()
        {
            List<Q_Index> listCode;
            IList<Q_Index> listBroadcastPriceSource;
            lock (m_obLock)
            {
                listCode = new List<Q_Index>(m_listCode);
                listBroadcastPriceSource = new List<Q_Index>(PageData.m_broadcastPriceSource);
            }
            // Detaches any data source, clears the grid through InitDgvInstListQuo, and refills it
            // from the quotes already received, so the grid matches the new settings.
            dgvInstListQuo.DataSource = null;

            InitDgvInstListQuo();
            // 清空后按已收到的行情重新填入合约
            SetM(PublicUnit.allQuos);
        }

        public void UpdateDgvInstListQuo(PublicLib.GoldMarket quo)
        {
            // This first check avoids posting to the UI thread when nothing is selected; after
            // BeginInvoke the call runs again on the UI thread and checks again.
            if (m_selectedCode == null) return;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<PublicLib.GoldMarket>(UpdateDgvInstListQuo), new object[] { quo });
                return;
            }
            if (string.IsNullOrEmpty(m_selectedCode)) return;
            // A zero price is skipped. Otherwise, only a quote whose MarketCode equals the
            // selected code is passed on, with its limits, to the page three Parent levels up,
            // which must implement IPageView.
            decimal price = Convert.ToDecimal(quo.CurPrice);
            if (price == 0)
            {
                return;
            }
            else
            {
                if (m_selectedCode == quo.MarketCode)
                {
                    ((IPageView)this.Parent.Parent.Parent).SetMultiCtrlOpenPrice(price, quo.LowerLimit, quo.UpLimit);
                }
            }
        }


        public GridView GridView
        {
            get
            {
                return dgvInstListQuo;
            }
        }

        public void AddRequst()
        {
            // 向行情服务器请求合约表，应答经 SetM 填入表格
            if (m_iSubscribeId == 0)
                m_iSubscribeId = QuoManager.AddReq(new DataUpdate { bdataType = PublicLib.Struct.RequstType.MarketProductListQuery, iSubscribeId = Data.SubscribeId, Control = this });
        }
        public void CancleRequst()
        {
            // Deletes by the stored id even when it is zero, then marks the control as
            // unsubscribed.
            QuoManager.DeleteReq(m_iSubscribeId);
            m_iSubscribeId = 0;
        }

        public IntPtr GetHandle()
        {
            return m_handle;
        }

        public string GetText()
        {
            return Text;
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
        }

        public void CancleRequst(int iTag)
        {
            // Starts the static one-second timer; its tick clears the timers of the registered
            // grids through ControlCollectors and disposes itself, so it fires once.
            timerSaveMarketPrice = new System.Windows.Forms.Timer();
            timerSaveMarketPrice.Tick += new EventHandler(timerSaveMarketPrice_Tick);
            timerSaveMarketPrice.Interval = 1000;
            timerSaveMarketPrice.Enabled = true; 
        }


        public void SetM(object ob)
        {
            // 贵金属合约各占一行：代码、名称
            foreach (Quotation q in (IEnumerable<Quotation>)ob)
            {
                // ob must cast to IEnumerable<Quotation>, otherwise the cast throws. Only
                // GoldMarket quotes with MarketCode "贵金属" are kept. Example: two quotes with the
                // same InstCode give one row, because the second is skipped at the ContainsKey
                // check.
                GoldMarket quo = q as GoldMarket;
                if (quo == null || quo.MarketCode != "贵金属" || goodDictionary.ContainsKey(quo.QuoInfo.InstCode))
                    continue;
                Row row = new Row(new object[] { quo.QuoInfo.InstCode, quo.QuoInfo.InstName, "" });
                goodDictionary[quo.QuoInfo.InstCode] = row;
                dgvInstListQuo.Rows.Add(row);
            }
            // Retries the saved market list once the market dictionary may have been filled, then
            // tags the rows.
            if (m_listCode.Count == 0)
                LoadMarketSelectList();
            RefreshUIData();
            dgvInstListQuo.Refresh();
        }
        /// <summary>
        /// 市场合约表格 单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvInstListQuo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgvInstListQuo.SelectedRows.Count <= 0)
                {
                    return;
                }
              

                // Settings "0" and "1" run the same steps; any other value ignores the click.
                if (PFConfig.Config_SelectMarketType == "0")
                {
                    // Reads colMarketCode from the selected cells; an empty or unchanged code
                    // stops here, so observers hear only real changes.
                    string selectcode = dgvInstListQuo.SelectedCells["colMarketCode"].Value.ToString();
                    if (string.IsNullOrEmpty(selectcode))
                    {
                        return;
                    }
                    if (m_selectedCode == selectcode) //相同的选中行合约
                    {
                        return;
                    }
                    Notify(selectcode);
                }

                else if (PFConfig.Config_SelectMarketType == "1")
                {
                    string selectcode = dgvInstListQuo.SelectedCells["colMarketCode"].Value.ToString();
                    if (string.IsNullOrEmpty(selectcode)) 
                    {
                        return;
                    }
                    if (m_selectedCode == selectcode) 
                    {
                        return;
                    }
                    Notify(selectcode);
                }
            }
            catch 
            {
            }
        }


        public void Notify(string code)
        {
            // Checks for a change again, so calling Notify directly with the current code does
            // nothing. Observers run in the order they were attached, on the caller's thread.
            if (m_selectedCode != code)
            {
                m_selectedCode = code;
                foreach (IObserver view in m_subjects)
                {
                    view.Update(m_selectedCode);
                }
            }
        }

        public void Attach(IObserver observer)
        {
            if (!m_subjects.Contains(observer))
            {
                m_subjects.Add(observer);
            }
        }

        public void Detach(IObserver observer)
        {
            // Removing an observer that was never attached does nothing.
            m_subjects.Remove(observer);
        }



        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {

            // Ctrl+D is swallowed when the handle value is 1. Every other key goes on to the base
            // handler.
            if ((m_handle.ToInt32() == 1) && (keyData == (Keys.Control | Keys.D)))
            {
                return true; //阻止系统其他功能的快捷键
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        private static void timerSaveMarketPrice_Tick(object sender, EventArgs e)
        {
            ControlCollectors.ClearTimer(listGridView);
            if (timerSaveMarketPrice != null)
            {
                timerSaveMarketPrice.Dispose();
                timerSaveMarketPrice = null;
            }
        }

        private void dgvInstListQuo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        
        }
        private void dgvInstListQuo_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Records the name of the column under the cursor for the hide-column menu. A
                    // left click reruns the selection logic, which returns early when the code is
                    // unchanged, so repeated clicks on one row are harmless.
                    sColumnName = dgvInstListQuo.Columns[GetColumnIndex(e.X)].Name;
                }
                if(e.Button == MouseButtons.Left)
                {
                    this.dgvInstListQuo_SelectedIndexChanged(sender, e);
                }
            }
            catch
            {
            }
        }

        private int GetColumnIndex(int pos)
        {
            // Walks the visible columns from left to right, adding up their widths, and returns
            // the first column whose span [left, left+width) holds pos. Example: visible widths 50
            // and 80 with pos 60 give left 0 (no match), then left 50 with 60<130, so index 1. A
            // pos past every column leaves 0, and so does any exception.
            int loc = 0;
            int left = 0;

            try
            {
                int count = this.dgvInstListQuo.Columns.Count;
                for (int i = 0; i < count;i++ )
                {
                    // Visibility is read from the cells of dgvInstListQuo.Row(), not from the
                    // column itself.
                    Cell cell = this.dgvInstListQuo.Row().Cells[i];
                    if (cell.Visible == false)
                        continue;
                    int width = this.dgvInstListQuo.Columns[i].Width;
                    if (pos < left || (pos >= left && pos < left + width))
                    {
                        loc = i;
                        break;
                    }
                    left += width;
                }
            }
            catch
            {
                return 0;
            }

            return loc;
        }

        private void tsmiHideColumn_Click(object sender, EventArgs e)
        {
            // After hiding the clicked column, rewrites that column's block of entries in the
            // InstListPreStruct file.
            int columns = this.dgvInstListQuo.ColumnCount;

            for (int i = 0; i < columns; i++)
            {
                //找到当前点击列的索引值
                if (this.dgvInstListQuo.Columns[i].Name == sColumnName)
                {  
                    //隐藏当前列
                    this.dgvInstListQuo.Columns[i].Visible = false;
                    this.dgvInstListQuo.Refresh();
                   
                    //设置修改文件的路径
                    String[] Config_files = { PFConfig.Config_InstListPreStruct, PFConfig.Config_InstListState };
                    int rownums = 0;
                    List<string> listFile = new List<string>();
                    //key:文件名，value：一个存储文件字符串的List
                    Dictionary<string, List<string>> dataFilesDictionary = new Dictionary<string, List<string>>();

                    #region 初始化dataFilesDictionary，将本地文件读入到缓冲区
                    // Reads both config files into dataFilesDictionary keyed by path; a missing
                    // file simply has no entry.
                    for (int index = 0; index <= 1; index++)
                    {
                        if (File.Exists(Config_files[index]))
                        {
                            using (StreamReader reader = new StreamReader(Config_files[index]))
                            {
                                listFile = new List<string>();
                                string str = null;
                                while ((str = reader.ReadLine()) != null)
                                {
                                    listFile.Add(str);
                                }
                                dataFilesDictionary.Add(Config_files[index], listFile);
                                reader.Close();
                            }
                        }
                    }

                    if (File.Exists(PFConfig.Config_InstListPreStruct))
                    {
                        using (StreamReader reader = new StreamReader(PFConfig.Config_InstListPreStruct))
                        {
                            string str = null;
                            // The line at zero-based index 13 holds rownums, the number of lines
                            // in each column's block.
                            int InstListPrestructIndex = 0;
                            while ((str = reader.ReadLine()) != null)
                            {
                                if (InstListPrestructIndex == 13)
                                {
                                    rownums = Convert.ToInt32(str);
                                }
                                InstListPrestructIndex++;
                            }
                            reader.Close();
                        }
                    }
                    #endregion

                    #region 准备修改文件

                    // break leaves the outer column loop, so nothing is written when the file is
                    // missing or empty.
                    if (!dataFilesDictionary.ContainsKey(PFConfig.Config_InstListPreStruct))
                    {
                        break;
                    }
                    List<string> listNewFormat = dataFilesDictionary[PFConfig.Config_InstListPreStruct];
                    if (listNewFormat.Count == 0)
                    {
                        break;
                    }

                    for (int RowCount = 2; RowCount < (rownums+2); RowCount++)
                    {
                        string rowText = listNewFormat[i * rownums + RowCount];
                        string[] text = rowText.Split('|');
                        text[1] = "false";
                        listNewFormat[i*rownums+RowCount] = text[0] + "|" + text[1] + "|" + text[2] + "|" + text[3] + "|" + text[4] + "|" + text[5] + "|" + text[6] +
                            "|" + text[7] + "|" + text[8] + "|" + text[9] + "|" + text[10] + "|" + text[11] + "|" + text[12] + "|" + text[13] + "|" + text[14] + "|";
                    }

                    #endregion

                    #region 将缓存区文件重新写入到文件内

                    // FileMode.Create truncates the file, and lines are written as UTF-16 through
                    // Encoding.Unicode. Only the PreStruct file is written; the state file is read
                    // but not rewritten.
                    FileStream fs = new FileStream(PFConfig.Config_InstListPreStruct, FileMode.Create, FileAccess.Write, FileShare.None);
                    StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Unicode);
                    for (int RowCount = 0; RowCount < dataFilesDictionary[PFConfig.Config_InstListPreStruct].Count; RowCount++)
                    {
                        sw.WriteLine(dataFilesDictionary[PFConfig.Config_InstListPreStruct][RowCount].ToString(CultureInfo.InvariantCulture));
                    }
                    sw.Close();
                    #endregion

                    // Stops after the first column whose name matches.
                    break;
                }
                
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on explicit disposal; the quote subscription
            // is released by the Disposed handler wired in the constructor.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
