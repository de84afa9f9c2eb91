/*
 * Hosts a quote display inside a WinForms container and exposes the calls a host uses to switch
 * pages, set the custom instrument list, change the charted symbol and cycle, set the market proxy
 * and read last prices. The first ShowPage call starts the quote manager service and an alarm
 * thread, and creates one QuanjingPanel docked to fill. Later calls only bring that panel to the
 * front and request data again. Methods that push settings (SetCustomizeCodes, ShowSingleQuote,
 * SetM, AddRequst, CancleRequst) loop over the panel list, so they have no effect until ShowPage
 * has filled it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Runtime.CompilerServices;

using PublicLib;
using static PublicLib.GDI;
using PublicLib.Struct;
using CalroVel.Common;
using CalroVel.Net;

using CalroVel.Engine;
using CalroVel.Engine.Component;
using CalroVel.Engine.GoldTrade.Message.Thread;
using CalroVel.Engine.GoldTrade.Service;
using CalroVel.Engine.GoldTrade.View;
using CalroVel.Engine.GoldTrade.View.NTForm;
using CalroVel.Engine.GoldTrade.ViewModel;
using CalroVel.WinFormQuote.Component.UC;

namespace CalroVel.WinFormQuote
{
    /// <summary>
    /// Quote窗口容器，用于跟MFC的曲线窗口通讯
    /// </summary>
    public class QuoteMainContainer : ContainerControl, IintPtr
    {
        /// <summary>
        /// 列表
        /// </summary>
        private readonly List<QuoteChildPanel> list = new List<QuoteChildPanel>();

        /// <summary>
        /// 主窗口Rect
        /// </summary>
        private RECT _mainWindowRect;

        private bool _isMfcInitialized;

        /// <summary>
        /// MFC是否已经初始化,需要在控件Load事件之后才能进行,是否可以显示页面
        /// </summary>
        public bool CanShowPage
        {
            // The getter returns true unconditionally and does not read _isMfcInitialized or
            // IsLoaded.
            get { return true; }
        }

        /// <summary>
        /// 是否已经执行了Load事件,防止在页面显示之前去隐藏了
        /// </summary>
        private bool IsLoaded = false;

        /// <summary>
        /// 窗口初始化之后需要显示的窗口
        /// </summary>
        private FormType showFormType = FormType.Customize;

        /// <summary>
        /// 和Mfc链接是否已经连接
        /// </summary>
        private bool isConnect = false;
        private bool isClickShow = false;

        /// <summary>
        /// Holds the last index passed to ShowPage; LoadZiX and LoadMarket replay it after changing
        /// showFormType.
        /// </summary>
        private int _funcIndex;

        /// <summary>
        /// 防止LoginPannel闪烁
        /// </summary>
        private bool _isLoginBuilding = false;

        private int _marketSeq;

        /// <summary>
        /// Created and started once, with a new FrmAlarm, inside the first-call block of ShowPage.
        /// </summary>
        private AlarmThread alarmThread;

        private IContainer components;

        #region 构造函数
        static QuoteMainContainer()
        {
            // Set in the static constructor, so the handler is registered once per process before
            // any instance exists; FormPageLoad's switch has only a default branch, so no FormType
            // triggers any work.
            Data.FormPageLoadAction = FormPageLoad;
        }

        /// <summary>
        /// 构造函数-仅仅用于测试
        /// </summary>
        public QuoteMainContainer()
        {
            RegisterUnHandlePass();
            //分发消息
            CommonWorker.Intance.UIAsyncDataProcess = Common.ReceiveMessage;

            InitializeComponent();

            // SaveLoginStatus is handed to the login panel as its callback for user name and
            // status.
            _loginPanel = new LoginPanel(SaveLoginStatus)
            {
                Size = new Size(800, 450),
                BackColor = Color.Transparent,
            };
            this.Controls.Add(_loginPanel);
            // Centres the panel from the current ClientRectangle, e.g. a 1000x600 client area with
            // the 800x450 panel gives location (100, 75); the position is computed only here.
            _loginPanel.Location = new Point((ClientRectangle.Width - _loginPanel.Width) / 2,
                (ClientRectangle.Height - _loginPanel.Height) / 2);

            // The panel is added to Controls first and then hidden, so it stays invisible until
            // something shows it.
            _loginPanel.Hide();
        }

        private void RegisterUnHandlePass()
        {
        }
        #endregion

        #region 宿主接口
        public void SetParentHandle(IntPtr iHandle)
        {
        }

        public void SetHandle(IntPtr iHandle)
        {
        }

        public void SetParentFormHandle(IntPtr iHandle)
        {
        }

        public void SetPanelLeft(bool bShowPanelLeft)
        {
        }

        public void LoadMarketResForm(int iSeq)
        {
        }

        public void LoadZiX()
        {
            showFormType = FormType.Customize;
            // ShowPage takes only the index, so showFormType set above is the only value that
            // changes between LoadZiX and LoadMarket.
            ShowPage(_funcIndex);
        }

        public void LoadMarket()
        {
            showFormType = FormType.Market;
            ShowPage(_funcIndex);
        }

        /// <summary>
        /// 查询货币对的最新价，如 "AUD/USD,EUR/USD" 返回 "AUD/USD=0.6612,EUR/USD=1.0843"，没有行情的不返回
        /// </summary>
        public string QueryRealtimePrice(string sInCcyPairs)
        {
            List<string> prices = new List<string>();
            // Splits on commas and semicolons and trims each pair, e.g. "AUD/USD; EUR/USD" matches
            // "AUD/USD" and "EUR/USD". Every quotation is scanned for each pair, so a pair
            // repeated in the input appears twice, a pair with no quotation adds nothing, output
            // keeps input order, and empty input returns "".
            foreach (string pair in sInCcyPairs.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                foreach (Quotation q in PublicUnit.allQuos)
                    if (q.QuoInfo.InstCode == pair.Trim())
                        prices.Add(q.QuoInfo.InstCode + "=" + q.RecvRtnMarketData.LastPrice);
            return string.Join(",", prices);
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// 处理Form 加载到内存的事件,
        /// </summary>
        /// <param name="fType"></param>
        private static void FormPageLoad(FormType fType)
        {
            switch (fType)
            {
                default:
                    break;
            }
        }
        #endregion

        #region 静态方法
        /// <summary>
        /// 设置头部的用户名和状态
        /// </summary>
        /// <param name="UserMame"></param>
        public static void SetUserName(string UserMame)
        {
        }

        /// <summary>
        /// 设置代理服务器信息
        /// </summary>
        /// <param name="ProxyType">代理服务器类型</param>
        /// <param name="ProxyHost">代理主机</param>
        /// <param name="ProxyPort">代理服务器端口</param>
        /// <param name="UserName">用户名</param>
        /// <param name="PassWord">密码</param>
        public static void SetProxyInf(int ProxyType, string ProxyHost, int ProxyPort, string UserName, string PassWord)
        {
            // Replaces the whole ProxyInfo of the gold market server entry; the int is cast
            // straight to CalroVel.Net.ProxyType, so it must be one of that enum's values.
            ConfigHelper.GetServerInfo(ServerType.GOLDMARKET_SERVER).ProxyInfo = new ProxyInfo
            {
                Type = (CalroVel.Net.ProxyType)ProxyType, Host = ProxyHost, Port = ProxyPort, UserName = UserName, PassWord = PassWord
            };
        }
        #endregion

        #region LoginControl
        private void CreateLogonControl(System.Windows.Forms.Control _loginControl)
        {

        }

        private void SetLogonControlAddEvents(System.Windows.Forms.Control _loginControl, bool isAdd)
        {

        }

        private LoginPanel _loginPanel;

        #region 等待条

        private void SetWaitFormText(WaitForm f, string text)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Common.Logout(LoginInfo.Role.UserNo + "文华API:SetWaitFormText  " + LogLevel.Exception + ex.ToString());
            }
        }

        private void SetWaitFormVisible(WaitForm f, bool visiable)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Common.Logout(LoginInfo.Role.UserNo + "文华API:SetWaitFormVisible  " + LogLevel.Exception + ex.ToString());
            }
        }

        private void SetWaitFormVisible()
        {
            // Shorthand for hiding the wait form with no form instance.
            SetWaitFormVisible(null, false);
        }
        #endregion

        #region 页面调度
        /// <summary>
        /// 企业网行情页 ，BasisForm为开启ActDispacher的窗口
        /// </summary>
        /// <param name="FuncIndex"></param>
        public void ShowPage(int FuncIndex)
        {
            // Stored before the first-call check so every later LoadZiX or LoadMarket replays the
            // latest index.
            _funcIndex = FuncIndex;
            // An empty list marks the first call; nothing in this class removes panels, so this
            // setup block runs once per instance.
            if (list.Count == 0)
            {
                // 第一次显示页面时连接行情服务器，预警检查随之启动
                QuoManagerService.Run();
                alarmThread = new AlarmThread(new FrmAlarm());
                alarmThread.Start();
                QuanjingPanel page = new QuanjingPanel { Dock = DockStyle.Fill };
                list.Add(page);
                Controls.Add(page);
                // Called only after the panel is docked and added to Controls.
                page.ParentInitCompleted();
            }
            // Index 0 is the single panel created above; it is raised and asked for data on every
            // call, the first included.
            list[0].BringToFront();
            list[0].RequestData();
        }

        /// <summary>
        /// 设置自定义面板  CustomizeSequence=自选,分时,5日,商品竞买,分时持仓
        /// </summary>
        /// <param name="sCustomizeCodes">自选</param>
        public void SetCustomizeCodes(string sCustomizeCodes)
        {
            string[] codes = sCustomizeCodes.Split(new[] { ',', ';', '#', '|' }, StringSplitOptions.RemoveEmptyEntries);
            // Accepts commas, semicolons, '#' and '|' as separators, e.g. "A,B;C" becomes
            // "#A#B#C"; input that is empty or only separators stores "". SelectCurrentProducts
            // then works from this stored string.
            PublicUnit.config.Insts = codes.Length == 0 ? "" : "#" + string.Join("#", codes);
            PublicUnit.SelectCurrentProducts();
            foreach (QuanjingPanel page in list)
            {
                // Rows are cleared before new requests are added, so the grid shows only the new
                // list and none of the old rows.
                page.SingleQuote2.GridView.Rows.Clear();
                page.SingleQuote2.AddRequst();
                page.SingleQuote2.GridView.UpdateData();
            }
        }

        /// <summary>
        /// 通过行情控件关闭行情窗口!
        /// </summary>
        public static void CloseQuote()
        {
            // Ends the whole process with the current exit code instead of closing just this
            // control.
            System.Environment.Exit(System.Environment.ExitCode);//注意在windows窗体里面方法是退出应用程序
            Data.ExceptionString = "";
        }
        #endregion

        #region 消息循环
        //消息处理
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Every message goes to the base handler unchanged.
            base.WndProc(ref m);
        }
        #endregion 消息循环

        private void SetIsClose()
        {
        }

        public void ShowSingleQuote(string code, CycleType cycle, object context = null)
        {
            foreach (QuanjingPanel page in list)
            {
                // The cycle is set before either branch, so whichever load runs uses the new
                // cycle.
                page.MultiquoteChart.Cycle = cycle;
                // 换了合约时合约代码表通知图表载入，没换时图表按新周期重载，各载入一次
                if (page.SingleQuote.SelectedCode == code)
                    page.MultiquoteChart.Update(code);
                else
                    page.SingleQuote.Notify(code);
            }
        }

        #region 快捷键
        /// <summary>
        /// 键盘按下事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
        }
        #endregion

        #region 键盘快捷键
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // Command keys go on to the base handling, so the child controls and the host still get
            // them.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        private void SaveLoginStatus(string userName, string status)
        {
        }

        #endregion

        #region IintPtr 成员
        public IntPtr GetHandle()
        {
            // Reading Control.Handle creates the window handle if it does not exist yet.
            return this.Handle;
        }

        public String GetText()
        {
            return this.Text;
        }

        public void SetM(object ob)
        {
            foreach (QuanjingPanel page in list)
            {
                // The same object goes to all three quote controls of every panel.
                page.SingleQuote.SetM(ob);
                page.SingleQuote1.SetM(ob);
                page.SingleQuote2.SetM(ob);
            }
        }

        /// <summary>
        /// 添加请求处理
        /// </summary>
        public void AddRequst()
        {
            // Asks each panel to request its data again; with no panels yet, nothing is sent.
            foreach (QuoteChildPanel page in list)
                page.RequestData();
        }

        public void CancleRequst(int iTag)
        {
            // Cancels pending requests on each panel in the list.
            foreach (QuoteChildPanel page in list)
                page.CancelRequst();
        }
        #endregion

        #region 卸载事件
        /// <summary>
        /// 窗体卸载事件
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on the managed disposing path; the base class still runs
            // on both paths.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 卸载事件

        private void InitializeComponent()
        {
        }
    }
}
