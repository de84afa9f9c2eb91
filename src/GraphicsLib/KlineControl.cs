/*
 * Hosts a stock chart control that shows candle bars for day, week, month, year and minute cycles,
 * plus a separate 分时 view. Drawing is done by a child graphicView, and a graphicRegionControl
 * tracks the selected bar, the hot area and how many bars are hidden. Load and the LoadMsg
 * overloads that take an index or a market list reach RequestKLines, which clips the bar list into
 * every mapping of ChartView and then asks StockReqClass to add history through LoadMsgKLineCB.
 * ChangeCycle stores the cycle before rebuilding the mappings and reloading, because both steps
 * read it. ChartView mouse events are forwarded to the MouseDownn and MouseUpp delegates built in
 * the constructor, while mouse moves update the shared tip state under _syncLock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using PublicLib;
using PublicLib.Struct;
using GraphicsLib.trendBase;


namespace GraphicsLib
{
    /// <summary>
    /// 常见日间视图(包括日线、周线、月线、分钟线)
    /// </summary>
    public partial class KlineControl : Control
    {
        /// <summary>
        /// 内部的一个图像,日线图的总体视图
        /// </summary>
        public readonly graphicView ChartView;
        
        /// <summary>
        /// K线区域控制
        /// </summary>
        private readonly graphicRegionControl _regionKLines = new graphicRegionControl();

        /// <summary>
        /// 鼠标按下时的位置
        /// </summary>
        private System.Drawing.Point _mouseDownPoint;

        /// <summary>
        /// Serializes the tip and hidden-bar updates that _gview_MouseMove makes.
        /// </summary>
        private readonly object _syncLock = new object();

        /// <summary>
        /// 保存随着日 周 月 分钟 的数据
        /// </summary>
        public List<PublicLib.q_dayBase> _ListQDays;

        private readonly Dictionary<string, PublicLib.outputLines> indicsArray = new Dictionary<string, PublicLib.outputLines>();
        /// <summary>
        /// Time-axis information per x position, kept beside the bar list.
        /// </summary>
        private List<xCoordDateInfo> _indexListTime;
        /// <summary>
        /// The index whose data is shown. LoadMsg() and the reload paths do nothing while it is
        /// null, and LoadKLineHistory parses its Code to build each request.
        /// </summary>
        private PublicLib.Q_Index _index= null;
        private PublicLib.Q_NowBase _nowBase;
        private PublicLib.Q_NowCompute _nowCompute;
        /// <summary>
        /// Shared cursor-tip state. m_bShowTip backs ShowCursor, the mouse-move handler fills
        /// m_kTip, and the 分时 load stores the five-level data in m_QTipFive.
        /// </summary>
        private KTipState _tip = new KTipState();
        /// <summary>
        /// Popup tip panel. The constructor creates it hidden, and ShowErrorTip later positions it.
        /// </summary>
        private KlineMinuteTips _Ktip;

        /// <summary>
        /// 用户画线功能 区域
        /// </summary>
        public readonly UCZiBiaoToolBar _ZBtoolBar;

        /// <summary>
        /// 保存目前的周期类型
        /// </summary>
        private PublicLib.Struct.CycleType _Cycle;

        /// <summary>
        /// Holds the SelectedKlineIndex of the last bar for which a tip was built, and stays -1
        /// until the first one.
        /// </summary>
        int curTrackIndex1 = -1; 

        /// <summary>
        /// 鼠标按下事件 给外部客户使用
        /// </summary>
        public System.Windows.Forms.MouseEventHandler MouseDownn;

        /// <summary>
        /// 鼠标抬起事件 给外部客户使用
        /// </summary>
        public System.Windows.Forms.MouseEventHandler MouseUpp;

        #region 双击的时候 通知 主界面的程序
        public delegate void delegateDBClick(object sender, EventArgs e);

        /// <summary>
        /// Backing delegate for DouBClick. The ChartView double-click lambda invokes it only when
        /// it is non-null.
        /// </summary>
        delegateDBClick m_DelDBClick;  //定义一个委托事件，方便在其他窗体中订阅此事件                     
        //用于处理和外界的通讯，使得外界和此窗体事件关联
        public event delegateDBClick DouBClick
        {
            add { m_DelDBClick += value; }
            remove { m_DelDBClick -= value; }
        }
        #endregion


       /// <summary>
       /// Indicator descriptions taken from tab1Index. They are passed to ChartView.ChangeMapping
       /// on every non-分时 mapping rebuild.
       /// </summary>
       List<List<string>> Tab1IndexInfo;

        /// <summary>
        /// 是否显示用户画线
        /// </summary>
        public bool isShowUserLine
        {
            // There is a setter only. true switches trendDrawFlag to USERLINE, so a mouse release
            // draws a trend line; false returns to NORMAL, where mouse moves track the bar tip.
            set { this.trendDrawFlag = value ? DrawFlag.USERLINE : DrawFlag.NORMAL; }
        }

        /// <summary>
        /// 当前的周期类型
        /// </summary>
        public PublicLib.Struct.CycleType Cycle
        {
            // Read-only, so the cycle changes only through ChangeCycle, which also rebuilds the
            // mappings and reloads.
            get { return this._Cycle; }
        }

        /// <summary>
        /// 指标工具栏是否可见
        /// </summary>
        public bool ZBtoolBarVisible
        {
            set { this._ZBtoolBar.Visible = value; }
        }

        /// <summary>
        /// 是否显示光标提示
        /// </summary>
        public bool ShowCursor
        {
            get { return this._tip.m_bShowTip; }
            set
            {
                this._tip.m_bShowTip = value;
                // Repaints at once so the tip appears or disappears without waiting for the next
                // mouse move.
                this.ChartView.Invalidate();
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public KlineControl()
        {
            // A black background matches the chart drawn by ChartView on top of it.
            this.BackColor = System.Drawing.Color.Black;
            this.DoubleBuffered = true;
             

            // The tip panel is parented and brought to front now but kept hidden until
            // ShowErrorTip needs it.
            _Ktip = new KlineMinuteTips();
            this._Ktip.Parent = this;
            this._Ktip.BringToFront();
            this._Ktip.Hide();

            this.Dock = DockStyle.Fill;
            // ChartView fills the control and receives all mouse input. Its handlers check bounds
            // and then call the public delegates.
            this.ChartView = new graphicView();
            this.ChartView.Parent = this;

            this.ChartView.MouseDown += _gview_MouseDown;
            this.ChartView.MouseMove += _gview_MouseMove;
            this.ChartView.MouseUp += _gview_MouseUp;
            // Double-clicks on the chart are re-raised through DouBClick, so outside subscribers
            // and OnDoubleClickSwitch, which is added a few lines below, all receive them.
            this.ChartView.DoubleClick += (sender, e) => { if (m_DelDBClick != null) m_DelDBClick(sender, e); };

            this._ZBtoolBar = new UCZiBiaoToolBar(KLine);
            this._ZBtoolBar.Parent = this;
            this._ZBtoolBar.Visible = true;

            #region 支持重绘
            // UserPaint with AllPaintingInWmPaint and double buffering skips the separate
            // background erase and paints off-screen, which avoids flicker on the ResizeRedraw
            // repaints.
            this.SetStyle(ControlStyles.UserPaint, true);//允许用户自己绘制
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);//只有至少存在一个用户绘制样式时才有效。启用何忧中发生的每个WM_PAINT 消息之前清除客户机区域
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);//使窗口客户区背景的绘画消息不再向Window过程传送
            this.SetStyle(ControlStyles.ResizeRedraw, true); //在调整大小时 重绘
            this.SetStyle(ControlStyles.DoubleBuffer, true);//双缓冲
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);//支持透明背景颜色
            #endregion


            tab1Index tab1Index = new tab1Index();

            // Caches the indicator info once. Every later ChangeMapping call for a K-line cycle
            // reuses it.
            Tab1IndexInfo = tab1Index.indexInfo;


            // The control subscribes to its own event, so double-click behaviour works even
            // without outside subscribers.
            this.DouBClick += new delegateDBClick(this.OnDoubleClickSwitch);


            //日线K线图窗体的右键菜单
            ContextMenu menu = new ContextMenu();
            // Context menu for the K-line cycles. It is shown on right-click when the cycle is not
            // 分时.
            menu.MenuItems.Add("日线");
            menu.MenuItems.Add("周线");
            menu.MenuItems.Add("月线");
            menu.MenuItems.Add("60分钟线");
            menu.MenuItems.Add("30分钟线");
            menu.MenuItems.Add("15分钟线");
            menu.MenuItems.Add("5分钟线");
            menu.MenuItems.Add("1分钟线");

            

            // 分时图窗体的右键菜单
            ContextMenu menu2 = new ContextMenu();
            // Smaller menu for the 分时 view, used to switch back to day bars.
            menu2.MenuItems.Add("分时图");
            menu2.MenuItems.Add("日线");
            // Both menus share OnCycleMenuClick, which receives the clicked MenuItem as sender.
            foreach (MenuItem item in menu.MenuItems) item.Click += OnCycleMenuClick;
            foreach (MenuItem item in menu2.MenuItems) item.Click += OnCycleMenuClick;

             

            #region 鼠标的左键按下
            //=======================
            //鼠标的左键按下
            //=======================
            MouseDownn = (a, b) => { 

                if (b.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    // The second click of a right double-click returns early, so the menu opens
                    // only once.
                    if (b.Clicks >= 2)
                    {
                        return;
                    }
                    
                    //分时图的右键菜单
                    if (_Cycle == CycleType.分时) menu2.Show(this, b.Location);
                    else
                    {												//K线的右键菜单
                        // While the toolbar is in drag mode, right-click opens no menu, so the
                        // drag is not interrupted.
                        if (_ZBtoolBar.pToolBar.DragAble() == false) menu.Show(this, b.Location);
                    }
                }

                //选中区域(拉升截面)
                if (b.Button ==  System.Windows.Forms.MouseButtons.Left )
                {
                    // The press point is kept for MouseUpp, which uses it to tell a click from a
                    // drag and as the trend-line start, and for the mouse-move handler, which
                    // computes the bar shift from it.
                    this._mouseDownPoint= b.Location;
                    this.SetMultiState(b.Location);
                    this.ChartView.Cursor = System.Windows.Forms.Cursors.SizeWE;
                }
            };
            #endregion


            #region 鼠标的左键抬起
            //=======================
            //按键抬起了
            //=======================
            MouseUpp = (a, b) => { 
                

                // Restores the arrow cursor that the left press changed to SizeWE.
                this.ChartView.Cursor = System.Windows.Forms.Cursors.Default;
                bool drawLine = false;

                //判断 MA均线的现实区域
                if (_Cycle != CycleType.分时)
                {
#region 鼠标按下时 x的左右移动 改变 尺子的起始点
                    if (this.trendDrawFlag != DrawFlag.USERLINE)
                    {
                        // Zero movement between press and release counts as a plain click. In
                        // CROSS mode it records the selected bar range and says whether the hot
                        // area is the main K-line area.
                        if (((this._mouseDownPoint.X - b.Location.X == 0) && (this._mouseDownPoint.Y - b.Location.Y == 0)))
                        {
                            if (this.trendDrawFlag == DrawFlag.CROSS)School.SetRectKxianSelectInfo(this._regionKLines.HotRect==HotSpotFlag.K线MAIN图,_ListQDays, _mouseDownPoint, _regionKLines.KlinesVarea, _regionKLines.KlinesNoDispRowCount);
                        }


                    }
#endregion

                    if (this.trendDrawFlag == DrawFlag.USERLINE)
                    {
                        if (((this._mouseDownPoint.X - b.Location.X != 0) || (this._mouseDownPoint.Y - b.Location.Y != 0))) drawLine = true;

                        
                        /***
                         * K线的现实范围
                         */
                        if (b.Y <= (this._regionKLines.titleArea.Height + this._regionKLines.KlinesVarea.Height))
                        {
                            drawLine = true;
                        }
                        else
                        {
                            drawLine = false;
                        }
                    }
                }
                else
                {
                    // In the 分时 view, any release in USERLINE mode draws, with no area check.
                    if (this.trendDrawFlag == DrawFlag.USERLINE)  drawLine = true;
                }

                // The line runs from the press point to the release point. The focus refresh
                // follows on every release.
                if (drawLine) CraeteTrendOpeer(this._mouseDownPoint, b.Location);   
                this.UpDataFocus();
                 
            };

            #endregion

          
        }




        #region 双击事件处理
        void OnDoubleClickSwitch(object sender, EventArgs e)
        {
            // 分时 switches to day bars, and day bars toggle the indicator toolbar. Every other
            // cycle ignores the double-click.
            if (this._Cycle == CycleType.分时)
            {
                ChangeCycle(PublicLib.Struct.CycleType.日线);
            }
            else if (this._Cycle == CycleType.日线)
            {
                this._ZBtoolBar.Visible = !this._ZBtoolBar.Visible;
            }
        }
        #endregion


        #region 鼠标事件

       

        void _gview_MouseDown(object sender, System.Windows.Forms.MouseEventArgs ev)
        {
           
            if (MouseDownn != null)
            {
                // Presses outside 0..Width and 0..Height of this control are dropped. Nothing is
                // forwarded while MouseDownn is null.
                if (ev.X < 0 || ev.Y < 0) return;
                if (ev.X > Width || ev.Y > Height) return;
                 
                
                MouseDownn(sender, ev); 
            }

        }


        //处理 移动和 拉伸的问题
        void _gview_MouseMove(object sender, System.Windows.Forms.MouseEventArgs b)
        {
            // Only NORMAL and NULL modes track the pointer. In USERLINE or CROSS mode a move
            // leaves the tip and selection unchanged.
            if ((this.trendDrawFlag == DrawFlag.NORMAL) || (this.trendDrawFlag == DrawFlag.NULL))
            {
                if (b.X < 0 || b.Y < 0) return;
                if (b.X > Width || b.Y > Height) return;
                int tabX, tabY;

                



                // Over the scroll location the cursor becomes SizeWE to show the bars can be
                // dragged sideways.
                if (_regionKLines.GetScrollLocation(b.Location.X, b.Location.Y, out tabX, out tabY))
                {
                    this.Cursor = System.Windows.Forms.Cursors.SizeWE;
                }
                else
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }

                
                // Each mapping redraws its last line at the pointer.
                foreach (GraphicsLib.graphicView g in this.ChartView._mapping)
                {
                    g.DrawLastLine(b.Location.X, b.Location.Y);
                }

                lock (_syncLock)
                {
                    // The tip is hidden first on every move and turned back on only when a valid
                    // bar is found below.
                    this._tip.m_bShowTip = false;
                    int tsuo = this._regionKLines.GetKSuoColumn(this._mouseDownPoint, new System.Drawing.Point(b.Location.X, b.Location.Y));

                    // With a multi-selection active, dragging in the top 10 pixels and within
                    // mapping 2's width plus 20 shifts the hidden bars. For example, pressing at X
                    // 400, moving to X 340 with avgBarWidth 6 and tsuo 0 adds 10 to TempKSuoCount.
                    if ((graphicView.multiState) && (b.Location.Y < 10) && (b.Location.X < this.ChartView._mapping[2].Width + 20))
                    {
                        if (tsuo == 0)
                        {
                            this._regionKLines.SetKNoDispRowCount(this._regionKLines.TempKSuoCount + ((this._mouseDownPoint.X - b.X) / this.ChartView._mapping[2].avgBarWidth));
                        }
                        else
                        {
                            this._regionKLines.SetKNoDispRowCount(1);
                        }

                        // Saving the result as the new base lets the next move build on this
                        // shift.
                        this._regionKLines.TempKSuoCount = this._regionKLines.KlinesNoDispRowCount;
                    }


                    ///日线一个bar的中午位置
                    this._regionKLines.SetSelectKlineIndex(b.Location.X);
                    this.ChartView.Invalidate();

                    
                    
                    // IsGraphActive rewrites HotRect and SelectedKlineIndex through ref.
                    // Everything below reads those fresh values.
                    if (_regionKLines.IsGraphActive(b.X, b.Y, ref _regionKLines.HotRect, ref _regionKLines.SelectedKlineIndex) && this.ChartView._mapping.Length > 0)
                    {
                        // The index check keeps the list access in range. For example, with 120
                        // bars only indices 0..119 build a tip.
                        if ((!graphicView.multiState) && (b.Location.X > 2) && ((this._regionKLines.SelectedKlineIndex < this._ListQDays.Count) && (this._regionKLines.SelectedKlineIndex >= 0)) && this.ChartView._mapping.Length> 0)
                        {


                            PublicLib.Struct.ktip kTip;

                            // Fills the fixed tip fields for that bar, sized by the number of
                            // mappings.
                            this._ListQDays[this._regionKLines.SelectedKlineIndex].fillKTipFixed(this.ChartView._mapping.Length, out kTip);
                            
                            switch (this._regionKLines.HotRect)
                            {
                                //如果鼠标滑过的是 日线的主 图 则给出 特定情况下的该bar 的标题提示  MA5  MA10
                                case HotSpotFlag.K线MAIN图:
                                    // Moving average lines are added only when mapping 0 is the
                                    // K-line type. Their periods come from K_CL_R of mappings 0
                                    // and 1, so a value of 5 gives the label "MA5:".
                                    if ((int)this.ChartView._mapping[0].m_lActType == (int)gMapping_TYPE.Type_KLine)
                                    {

                                        List<quoteLib.DrawType.indsInfo> infos;
                                        PublicLib.outputLines ol = new outputLines(this._ListQDays);
                                        this.ChartView._mapping[0].returnOutput(ref ol, this.SelectedKIndex, 1, out infos);
                                        
                                        kTip.others.Add(new Pen(Brushes.White), "MA" + ((int)(this.ChartView._mapping[0]).K_CL_R).ToString() + ":" + new float2DecimalString(infos[0].Dat));
                                        kTip.others.Add(new Pen(Brushes.Pink), "MA" + ((int)this.ChartView._mapping[1].K_CL_R).ToString() + ":" + new float2DecimalString(infos[1].Dat));
                                    }
                                    break;
                            }

                            // 映射X
                            kTip.X = this.ChartView._mapping[0].K_CI_XRTemp;

                            //记录此时的 date 
                            this.curTrackIndex1 = this._regionKLines.SelectedKlineIndex;
                            _tip.m_kTip = kTip;
                            _tip.m_bShowTip = true;
                        }

                        // m_moved is set whenever the pointer is over an active area, even when no
                        // tip was built.
                        this._tip.m_moved = true;
                        UpDataFocus();
                    }


                    
                }
                

                this.ChartView.caseInvalidate();
                
            }
        }
        #endregion
         
        void _gview_MouseUp(object sender, System.Windows.Forms.MouseEventArgs ev)
        {
            if (MouseUpp != null)
            {
                // Same bounds rule as the press handler, checked against this control's size.
                if (ev.X < 0 || ev.Y < 0) return;
                if (ev.X > Width || ev.Y > Height) return;
                 
                MouseUpp(sender, ev);         
            }
        }
         

        #region 对外函数
        #region ChangeCycle  切换周期
        /// <summary>
        /// 切换周期
        /// </summary>
        /// <param name="cycle"></param>
        public void ChangeCycle(CycleType cycle)
        {
            // The cycle is stored first because the mapping rebuild and LoadMsg both read Cycle.
            this._Cycle = cycle;

            if (cycle == PublicLib.Struct.CycleType.分时)
            {
                // The 分时 view forces a single chart and its own mapping set.
                this._regionKLines.MultiCount = 1;
                this.ChartView.ChangeMapping(true);
            }
            else
            {
                // The other cycles rebuild their mappings from the indicator named in the toolbar.
                this.ChartView.ChangeMapping(this.GetIndiName(), this.Cycle == PublicLib.Struct.CycleType.分时, Tab1IndexInfo);
            }
               
            this.LoadMsg();
        }
        #endregion

        #region GetIndiName 获取指标名称
        /// <summary>
        /// 获取指标名称
        /// </summary>
        /// <returns></returns>
        public string GetIndiName()
        {
            // The indicator name lives in the toolbar's tabHolder. SetIndic only writes it, so
            // nothing redraws until ChangeCycle or SetIndics runs.
            return this._ZBtoolBar.tabHolder.Leftguaiti;
        }
        #endregion

        #region SetIndic 设置技术指标
        /// <summary>
        /// 设置技术指标
        /// </summary>
        /// <param name="indiName"></param>
        public void SetIndic(string indiName)
        {
            this._ZBtoolBar.tabHolder.Leftguaiti = indiName;
        }
        #endregion

        public void SetIndics(List<string> indiName)
        {
            // For each name, this selects the indicator, rebuilds and reloads, renders to a 24bpp
            // bitmap and saves a PNG. For example, "MACD" is saved as img_up_gzip\MACDGoldGZIP.png
            // under the exe path, and the last name stays selected.
            for (int i = 0; i < indiName.Count; i++)
            {
                this._ZBtoolBar.tabHolder.Leftguaiti = indiName[i];

                this.ChartView.ChangeMapping(this.GetIndiName(), this.Cycle == PublicLib.Struct.CycleType.分时, Tab1IndexInfo);

                this.LoadMsg();

                System.Drawing.Bitmap tBitmap1 = new System.Drawing.Bitmap((int)(this.Width * 1.0f), (int)(this.Height * 1.0f),System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                this.DrawToBitmap(tBitmap1, new System.Drawing.Rectangle(0, 0, this.Width, this.Height));  //默认绘图函数 自动创建一个bitmap             
                // K线和指标线画在子控件 ChartView 上，Mono 的 DrawToBitmap 不画子控件，再把它画一次
                this.ChartView.DrawToBitmap(tBitmap1, this.ChartView.Bounds);
                String pngName = CommonMethod.GetExePath("img_up_gzip\\" + indiName[i] + "GoldGZIP.png");
                tBitmap1.Save(pngName, System.Drawing.Imaging.ImageFormat.Png);
                // Each bitmap is disposed and collected before the next round, so only one image
                // is held at a time.
                tBitmap1.Dispose();
                tBitmap1 = null;
                GC.Collect();
            }
        }


        #region load
        /// <summary>
        /// 加载原始的k线数据 从指定的code里面 获取 indey信息以 指定周期的数据
        /// </summary>
        /// <param name="sCode"></param>
        /// <param name="cycle"></param>
        public void Load(string sCode, CycleType cycle)
        {


            string address;
            // Maps the cycle to a data address. Any cycle not listed, 分时 included, falls back to
            // the day address.
            switch (cycle)
            {
                case PublicLib.Struct.CycleType.日线: address = PublicLib.hislib.StockAdress.StockQDay; break;
                case PublicLib.Struct.CycleType.周线: address = PublicLib.hislib.StockAdress.StockQWeek; break;
                case PublicLib.Struct.CycleType.月线: address = PublicLib.hislib.StockAdress.StockQMonth; break;
                case PublicLib.Struct.CycleType.年线: address = PublicLib.hislib.StockAdress.StockQYear; break;
                case PublicLib.Struct.CycleType.分钟60: address = PublicLib.hislib.StockAdress.StockSEC3600; break;
                case PublicLib.Struct.CycleType.分钟30: address = PublicLib.hislib.StockAdress.StockSEC1800; break;
                case PublicLib.Struct.CycleType.分钟15: address = PublicLib.hislib.StockAdress.StockSEC900; break;
                case PublicLib.Struct.CycleType.分钟5: address = PublicLib.hislib.StockAdress.StockSEC300; break;
                case PublicLib.Struct.CycleType.分钟1: address = PublicLib.hislib.StockAdress.StockSEC60; break;
                default: address = PublicLib.hislib.StockAdress.StockQDay; break;
            }

            Q_Index index = null;
            StockReqClass.Instance

              

                .LoadQData(ref index, address, sCode, PublicLib.Struct.CycleType.日线, delegate (List<q_dayBase> listQDay, Q_Index qindex)
                {
 
                    // The loader callback stores both the bar list and the index for later
                    // reloads.
                    this._ListQDays = listQDay;
                    this._index = qindex;
                     

                });

            this._ListQDays.ForEach(d => {

                // Volume is scaled down by 100 in place, so 250000 becomes 2500.
                d.VOL = d.VOL / 100;
            });

          
            // Switching cycle rebuilds the mappings and starts the reload chain through LoadMsg.
            ChangeCycle(cycle);
        }
        #endregion

        #region 
        /// <summary>
        /// 按当前周期补充K线数据
        /// </summary>
        private void LoadKLineHistory()
        {
            // Day, week, month and year use KLineBuxi with a fixed address. Minute cycles use
            // KLineMinuteBuxi with an address from GetKCycleAddress. All of them read the cache
            // and report to LoadMsgKLineCB, and each needs _index to be non-null.
            switch (this._Cycle)
            {
                case PublicLib.Struct.CycleType.日线: StockReqClass.Instance.KLineBuxi(this._index, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockQDay, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.日线, this.LoadMsgKLineCB); break;
                case PublicLib.Struct.CycleType.周线: StockReqClass.Instance.KLineBuxi(this._index, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockQWeek, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.周线, this.LoadMsgKLineCB); break;
                case PublicLib.Struct.CycleType.月线: StockReqClass.Instance.KLineBuxi(this._index, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockQMonth, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.月线, this.LoadMsgKLineCB); break;
                case PublicLib.Struct.CycleType.年线: StockReqClass.Instance.KLineBuxi(this._index, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockQYear, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.年线, this.LoadMsgKLineCB); break;
                default:
                    StockReqClass.Instance.KLineMinuteBuxi(this._index, 使用缓存模式.使用, true, StringUtil.GetKCycleAddress(this._Cycle), PublicLib.hislib.StockCode.Parse(_index.Code).Code, this._Cycle, this.LoadMsgKLineCB); break;
              
            }

        }
        #endregion

        #region LoadMsg
        /// <summary>
        /// 加载指定的K线数据
        /// </summary>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <param name="iCount"></param>
        public void LoadMsg(List<q_dayBase> list, Q_Index index, int iCount)
        {
            // Replaces the current bars and index, then scales their volume down by 100 as Load
            // does.
            this._ListQDays = list;
            this._index = index;

            Q_Index oQindex = index;

            _ListQDays.ForEach(d=> {

                d.VOL = d.VOL / 100;
            });


             
            #region 如果是分时图
            {
                // The 分时 view fetches minute data without the cache. Only a non-null result
                // replaces the bars and chains into LoadKLineHistory.
                if (this._Cycle == CycleType.分时)
                {
                    //==========
                    //分钟
                    //==========
                    const string address = PublicLib.hislib.StockAdress.StockQMin;
                    StockReqClass.Instance.QminBuxi(oQindex, 使用缓存模式.不使用, true, address, PublicLib.hislib.StockCode.Parse(oQindex.Code).Code, delegate (Q_Index qindex, List<q_dayBase> listMin)
                    {
                          
                        if ((listMin != null) && (qindex != null)) {
                            this._ListQDays.Clear();
                            this._ListQDays = listMin;
                            LoadKLineHistory();
                        }
                    });


                    //==========
                    // 五档
                    //==========
                    const string address5 = PublicLib.hislib.StockAdress.StockQMin5;
                    // A second request fetches the StockQMin5 data into the tip state. A null
                    // reply leaves the previous data there.
                    StockReqClass.Instance.QminBuxi(oQindex, 使用缓存模式.不使用, true, address5, oQindex.Code, delegate (Q_Index qindex, List<q_dayBase> listMin)
                    {
                        if ((listMin != null) && (qindex != null))
                            _tip.m_QTipFive = listMin;

                    });
                }
                else
                {
                    // K-line cycles go straight to the history fill.
                    LoadKLineHistory();
                }
            }
            #endregion
        }
        #endregion

        #region LoadMsg
        /// <summary>
        /// 按市场列表加载数据
        /// </summary>
        /// <param name="glob"></param>
        public void LoadMsg(List<GoldMarket> glob)
        {
            //用户自定义画线数据初始化
            ResetUserDrawLineInfo();


            // A null or empty market list, or an empty first market, reloads the current index if
            // there is one. Otherwise the last index of the last market is loaded.
            if (((glob == null) || (glob.Count <= 0)) || (glob[0].listIndex.Count <= 0))
            {
                if (_index != null) LoadMsg(_index);
            }
            else
            {
                // The last item of the last market's index list.
                this._index = glob[glob.Count - 1].listIndex[glob[glob.Count - 1].listIndex.Count - 1];
                this.LoadMsg(_index);
            }
        }

        /// <summary>
        /// 重新加载当前的数据
        /// </summary>
        public void LoadMsg()
        {
            //用户自定义画线数据初始化
            ResetUserDrawLineInfo();


            // Without a stored index there is nothing to reload. Only the user-line reset above
            // takes effect.
            if (this._index != null)
            {
                this.LoadMsg(_index);
            }
        }

        /// <summary>
        /// 按指数信息加载数据
        /// </summary>
        /// <param name="index"></param>
        public void LoadMsg(Q_Index index)
        {
            // A null index is ignored and the stored one stays.
            if (index == null) return;
            this._index = index;
            this.RequestKLines(index);
        }


        /// <summary>
        /// 请求K线数据
        /// </summary>
        /// <param name="a"></param>
        private void RequestKLines(Q_Index a)
        {
            object kLock = new object();
            if (this._regionKLines == null) return;

            #region 根据 切换到K线的周期进行 K线数据的获取
            #region K线的图表
            // The 分时 view requests the day list without the cache and changes cycle from the
            // callback. The bar clipping below runs only for K-line cycles.
            if (this._Cycle == CycleType.分时)
            {

                //请求当天的分时图表数据
                StockReqClass.Instance.QDayBuxi(a, 使用缓存模式.不使用, false, PublicLib.hislib.StockAdress.StockQDays, PublicLib.hislib.StockCode.Parse(_index.Code).Code, (Q_Ind, List) =>
                {

                    if ((Q_Ind != null) && (List != null))
                    {
                        //针对所有情况在加载完成以后默认显示日线
                        ChangeCycle(CycleType.日线);
                    }



                    ChangeCycle(CycleType.分时);


                });
            }
            else
            {
                List<q_dayBase> list;
                outputLines new_ol = new outputLines();
                // InitialOutput builds the bar list and the output lines for the current cycle.
                InitialOutput(a, out list, out new_ol,  this.Cycle);
                _regionKLines.InitailStaticData(a.Code);
                // Clips the list against the whole mapping set first, then against each mapping in
                // the loop.
                this._regionKLines.LoadClip(list, this.ChartView._mapping, a.Code, this.ChartView.Width, this.ChartView.Height);
                outputLines ol = new outputLines();
                 
                foreach (GraphicsLib.graphicView g in this.ChartView._mapping)
                {
                    lock (kLock)
                    {
                        if (_regionKLines != null) _regionKLines.LoadClip(list, g, a.Code, this.ChartView.Width, this.ChartView.Height);
                    }

                    // Only visible indicator panes, that is neither volume nor K-line, push their
                    // values to the toolbar under their K_ID.
                    if (g.K_SHOW && (int)g.m_lActType != (int)gMapping_TYPE.Type_VOL && (int)g.m_lActType != (int)gMapping_TYPE.Type_KLine)
                    {

                        List<quoteLib.DrawType.indsInfo> inds_;
                        g.returnOutput(ref ol, _index, out inds_);
                        if (_ZBtoolBar != null) _ZBtoolBar.SetIndsInfo(inds_, g.K_ID);
                    }
                    
                     

                }



                #region 刷新鼠标的提示
                lock (kLock)
                {
                    UpDataFocus();
                }
                #endregion



                #region 由于 先画主图  然后在画其他指标在主图的顶部 觉得不好看   所以把该方法放在最后
                foreach (GraphicsLib.graphicView g in this.ChartView._mapping)
                {
                    if ((int)g.m_lActType == (int)gMapping_TYPE.Type_VOL && g.K_SHOW)
                    {
                        _regionKLines.LoadClip(list, g, a.Code, this.ChartView.Width, this.ChartView.Height);
                    }

                    // The K-line pane is clipped again whether or not K_SHOW is set, while the
                    // volume pane is clipped only when shown.
                    if ((int)g.m_lActType == (int)gMapping_TYPE.Type_KLine)
                    {
                        lock (kLock)
                        {
                            if (_regionKLines != null) _regionKLines.LoadClip(list, g, a.Code, this.ChartView.Width, this.ChartView.Height);
                        }
                    }

                }
                #endregion


                lock (kLock)
                {
                    UpDataFocus();
                }

                // The clipped list becomes the bar list that the tip and selection code index
                // into.
                _ListQDays = list;
            }


            #endregion

            #region 不是K线图表  数据的迭代加载
            #region PublicLib.Struct.CycleType.日线 
            // For each K-line cycle, QDayBuxi reads through the cache. When it returns true,
            // LoadMsgKLineCB runs right away with the current bars, cycle and 0. No branch matches
            // 分时.
            if (this._Cycle == PublicLib.Struct.CycleType.日线)
            {
                if (StockReqClass.Instance.QDayBuxi(a, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockQDay, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.日线, null, this.LoadMsgKLineCB))
                    this.LoadMsgKLineCB(this._ListQDays, this._index, this.Cycle, 0);
            }
            #endregion
            #region PublicLib.Struct.CycleType.周线 
            else if (this._Cycle == PublicLib.Struct.CycleType.周线)
            {
                if (StockReqClass.Instance.QDayBuxi(a, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockQWeek, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.周线, null, this.LoadMsgKLineCB))
                    this.LoadMsgKLineCB(this._ListQDays, this._index, this.Cycle, 0);
            }
            #endregion
            #region PublicLib.Struct.CycleType.月线 
            else if (this._Cycle == PublicLib.Struct.CycleType.月线)
            {
                if (StockReqClass.Instance.QDayBuxi(a, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockQMonth, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.月线, null, this.LoadMsgKLineCB))
                    this.LoadMsgKLineCB(this._ListQDays, this._index, this.Cycle, 0);
            }
            #endregion
            #region PublicLib.Struct.CycleType.年线 
            else if (this._Cycle == PublicLib.Struct.CycleType.年线)
            {
                if (StockReqClass.Instance.QDayBuxi(a, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockQYear, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.年线, null, this.LoadMsgKLineCB))
                    this.LoadMsgKLineCB(this._ListQDays, this._index, this.Cycle, 0);
            }
            #endregion
            #region PublicLib.Struct.CycleType.分钟60 
            else if (this._Cycle == PublicLib.Struct.CycleType.分钟60)
            {
                if (StockReqClass.Instance.QDayBuxi(a, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockSEC3600, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.分钟60, null, this.LoadMsgKLineCB))
                    this.LoadMsgKLineCB(this._ListQDays, this._index,this.Cycle, 0);
            }
            #endregion
            #region PublicLib.Struct.CycleType.分钟30 
            else if (this._Cycle == PublicLib.Struct.CycleType.分钟30)
            {
                if (StockReqClass.Instance.QDayBuxi(a, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockSEC1800, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.分钟30, null, this.LoadMsgKLineCB))
                    this.LoadMsgKLineCB(this._ListQDays, this._index, this.Cycle, 0);
            }
            #endregion
            #region CycleType.分钟15 
            else if (this._Cycle == PublicLib.Struct.CycleType.分钟15)
            {
                if (StockReqClass.Instance.QDayBuxi(a,  使用缓存模式.使用 ,true, PublicLib.hislib.StockAdress.StockSEC900, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.分钟15, null, this.LoadMsgKLineCB))
                    this.LoadMsgKLineCB(this._ListQDays, this._index, this.Cycle, 0);
            }
            #endregion
            #region PublicLib.Struct.CycleType.分钟5
            else if (this._Cycle == PublicLib.Struct.CycleType.分钟5)
            {
                if (StockReqClass.Instance.QDayBuxi(a, 使用缓存模式.使用, true, PublicLib.hislib.StockAdress.StockSEC300, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.分钟5, null, this.LoadMsgKLineCB))
                    this.LoadMsgKLineCB(this._ListQDays, this._index,this.Cycle, 0);
            }
            #endregion
            #region PublicLib.Struct.CycleType.分钟1 
            else if (this._Cycle == PublicLib.Struct.CycleType.分钟1)
            {
                if (StockReqClass.Instance.QDayBuxi(a,  使用缓存模式.使用 ,true, PublicLib.hislib.StockAdress.StockSEC60, PublicLib.hislib.StockCode.Parse(_index.Code).Code, PublicLib.Struct.CycleType.分钟1, null, this.LoadMsgKLineCB))
                    this.LoadMsgKLineCB(this._ListQDays, this._index,this.Cycle, 0);
            }
            #endregion
            #endregion 
            #endregion
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// 得到页面需要随着主图表显示的一些分析数据
        /// </summary>
        private void LoadAnalysisLines()
        {
            //级联加载主图的分析线
            if (((int)this.ChartView._mapping[0].m_lActType == (int)gMapping_TYPE.Type_KLine))
            {//如果不是分时图 切是  K线才加载
                // Only a K-line main chart gets analysis lines, which are fed through mapping 0's
                // outputFunction.
                StockReqClass.Instance.SimulateData(_index, ChartView._mapping[0].outputFunction);
            }
        }
        #endregion

        #region GetCmdKey
        /// <summary>
        /// 转发按键处理
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        public void SetCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            // Lets a host form hand key messages to this control's ProcessCmdKey.
            this.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #endregion


        #region  event
        
        /// <summary>
        /// 键盘控制log 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool  ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            switch (keyData)
            {

                // Moves the selection one bar left and refreshes. Returning true consumes the key.
                case Keys.Left: { SelectedKIndex -= 1; UpDataFocus(); DelayShutdown(); return true; }
                // From no selection (-1), the index becomes 0 and then 1, so the first Right lands
                // on bar 1.
                case Keys.Right: { if (SelectedKIndex == -1) SelectedKIndex = 0; SelectedKIndex += 1; DelayShutdown(); UpDataFocus(); return true; }
            }

             

            // Left and Right are handled above; every other key goes on to the base handling, so
            // child controls and shortcuts still get it.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

       

        #region 设置异常区域停留 弹出提示
        private void ShowErrorTip()
        {
            // Runs only when the tip error flag is set and the panel sits on an axis (X or Y is
            // 0). The panel then moves to ChartView's corner and shows the error area at the
            // screen cursor position.
            if ((!((this._Ktip.Location.X != 0) && (this._Ktip.Location.Y != 0))) && this._tip.m_bShowTipError)
            {
                this._Ktip.Location = new System.Drawing.Point(this.ChartView.Location.X, this.ChartView.Location.Y);
                this._Ktip.Parent = this;
                this._Ktip.DisplayErrorRect(this._tip, System.Windows.Forms.Cursor.Position);
                this._Ktip.BringToFront();
            }
        }
        #endregion



        #region 
        /// <summary>
        /// T3  定时器
        /// </summary>
        /// <param name="obj"></param>
        private void OnTimerTick(int obj)
        {
        }

        #endregion

        #region 用户自定义画线 刷新标记区域
        /// <summary>
        /// 用户自定义画线 刷新标记区域
        /// </summary>
        /// <param name="inIndex"></param>
        private void ScrollToUserLine(UCZiBiaoToolBar.TabStructure inIndex)
        {
            // Scrolls only when the entry lies outside the visible window FindTop..FindTop+rows-1,
            // where rows = listBox1.Height / LineHight. For example, a height of 200 and LineHight
            // 20 give 10 rows.
            if ((inIndex == null) || (inIndex.LeftMenuIndex < this._ZBtoolBar.pToolBar.FindTop) || (inIndex.LeftMenuIndex > this._ZBtoolBar.pToolBar.FindTop + this._ZBtoolBar.listBox1.Height / this._ZBtoolBar.pToolBar.m_parser.LineHight - 1))
            {
                if (inIndex != null)
                {
                    this._ZBtoolBar.pToolBar.FindTop = inIndex.LeftMenuIndex;
                }
                else
                {
                    this._ZBtoolBar.pToolBar.FindTop = 0;
                }
                // For example, LeftMenuIndex 25 gives dm 35. With 30 entries, FindTop is clamped
                // to 29.
                int dm = this._ZBtoolBar.pToolBar.FindTop + this._ZBtoolBar.listBox1.Height / this._ZBtoolBar.pToolBar.m_parser.LineHight;
                if (dm > (this._ZBtoolBar.pToolBar._tabString.Count - 1))
                {
                    this._ZBtoolBar.pToolBar.FindTop = this._ZBtoolBar.pToolBar._tabString.Count - 1;
                }
                else
                {
                    this._ZBtoolBar.pToolBar.FindTop = dm;
                }
                this._ZBtoolBar.pToolBar.Find(false);
            }
        }
        #endregion


        #region udc 切换页面重置用户自定义画线对象
        /// <summary>
        /// 初始用户自定义画线对象
        /// </summary>
        public void ResetUserDrawLineInfo()
        {
            // Runs at the start of LoadMsg() and LoadMsg(glob), so every reload resets the
            // user-line sheet and resyncs the list selection.
            this._ZBtoolBar.pToolBar.SheetSwitched();
            this.ChangeCursor();
        }
        #endregion



        #region 用户画线部分代码

        #region ChangeCursor  鼠标编辑当前的
        /// <summary>
        /// 鼠标编辑当前的
        /// </summary>
        private void ChangeCursor()
        {
            // A negative FindTop clears the list selection. Otherwise the list item at FindTop is
            // selected, and the assignment is skipped when that item is already selected.
            if (this._ZBtoolBar.pToolBar.FindTop < 0)
            {
                this._ZBtoolBar.listBox1.SelectedItem = null;
            }
            else
            {
                if (this._ZBtoolBar.listBox1.SelectedItem != this._ZBtoolBar.listBox1.Items[this._ZBtoolBar.pToolBar.FindTop]) this._ZBtoolBar.listBox1.SelectedItem = this._ZBtoolBar.listBox1.Items[this._ZBtoolBar.pToolBar.FindTop];
            }
        }
        #endregion


        #region UserLineFocused
        /// <summary>
        /// UserLineFocused
        /// </summary>
        public bool UserLineFocused
        {
            get
            {
                // True only when neither control is disposed, pToolBar exists, FindTop is within
                // 0.._tabString.Count-1 and an index is loaded.
                if (this.IsDisposed || (this.ChartView != null && this.ChartView.IsDisposed)) return false;
                if (_ZBtoolBar.pToolBar == null || _ZBtoolBar.pToolBar.FindTop < 0 || this._ZBtoolBar.pToolBar.FindTop >= this._ZBtoolBar.pToolBar._tabString.Count) return false;
                if (_index == null)
                {
                    return false;
                }

                return true;
            }
        }
        #endregion

        #region 删除用户画线
        /// <summary>
        /// 删除用户画线
        /// </summary>
        public void DeleteUserLine()
        {
            // Deletion goes through the toolbar, which holds the user lines. The control keeps no
            // line list of its own.
            this._ZBtoolBar.pToolBar.Delete(false, true);
        }
        #endregion

        #endregion
    }
}
