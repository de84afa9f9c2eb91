using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GraphicsLib.trendBase;
using PublicLib;
using PublicLib.Struct;

namespace GraphicsLib
{
    public partial class KlineControl
    {
        /// <summary>鼠标模式：普通、十字光标或用户画线</summary>
        private DrawFlag trendDrawFlag = DrawFlag.NORMAL;

        private Timer delayTimer;

        /// <summary>指标工具栏所属的图表</summary>
        private KlineControl KLine
        {
            // Returns this control itself.
            get { return this; }
        }

        /// <summary>在用户画线状态</summary>
        public bool UserLineDrawing
        {
            get { return trendDrawFlag == DrawFlag.USERLINE; }
        }

        /// <summary>
        /// 换指标并重建窗格
        /// </summary>
        public void SetIndicAndReload(string indiName)
        {
            SetIndic(indiName);
            // Reapplying the current cycle rebuilds the panes with the new indicator.
            ChangeCycle(_Cycle);
        }

        public void RemoveUserLine(UserLine line)
        {
            // Only region panes hold lines; other panes are skipped.
            foreach (graphicView g in ChartView._mapping)
                if (g is graphicRegionView)
                    ((graphicRegionView)g).UserLines.Remove(line);
        }

        /// <summary>
        /// 选中的K线，即区域控制的选中K线；-1 为没有
        /// </summary>
        public int SelectedKIndex
        {
            get { return _regionKLines.SelectedKlineIndex; }
            set { _regionKLines.SelectedKlineIndex = value; }
        }

        /// <summary>
        /// 按下点在顶部拖动条内时进入改变显示范围的状态
        /// </summary>
        private void SetMultiState(Point p)
        {
            // A press within the top 10 pixels enters range change. The current hidden-bar count
            // is copied at the moment of the press.
            graphicView.multiState = p.Y < 10;
            _regionKLines.TempKSuoCount = _regionKLines.KlinesNoDispRowCount;
        }

        /// <summary>
        /// 在主图上画一条从 p1 到 p2 的线，并记入工具栏的画线表
        /// </summary>
        private void CraeteTrendOpeer(Point p1, Point p2)
        {
            // Lines go only on the first pane, and only if it is a region view; otherwise nothing
            // happens.
            graphicRegionView pane = ChartView._mapping.Length > 0 ? ChartView._mapping[0] as graphicRegionView : null;
            if (pane == null)
                return;
            UserLine line = new UserLine();
            line.InitLineData(pane, p1);
            line.MoveTo(p2);
            pane.UserLines.Add(line);
            // Named from the count after adding, so the first line is "线段1".
            _ZBtoolBar.pToolBar.Add("线段" + pane.UserLines.Count, line);
            ChartView.Invalidate();
        }

        /// <summary>
        /// 选中K线的跟踪线和提示
        /// </summary>
        private void UpDataFocus()
        {
            int index = SelectedKIndex;
            // With no data or an out-of-range index, the tip is hidden and the panes are
            // repainted.
            if (_ListQDays == null || index < 0 || index >= _ListQDays.Count)
            {
                _tip.m_bShowTip = false;
                _Ktip.Hide();
                ChartView.Invalidate();
                return;
            }
            ktip tip;
            _ListQDays[index].fillKTipFixed(ChartView._mapping.Length, out tip);
            // 鼠标移动时为这根K线建好的提示（带均线行）保留
            if (_tip.m_bShowTip && _tip.m_kTip != null && _tip.m_kTip.date == tip.date)
                tip = _tip.m_kTip;
            // Every pane's tracking line is put at the same bar's X.
            foreach (graphicView g in ChartView._mapping)
                g.K_CI_XRTemp = g.XOf(index);
            tip.X = ChartView._mapping.Length > 0 ? ChartView._mapping[0].K_CI_XRTemp : 0;
            _tip.m_kTip = tip;
            _tip.m_bShowTip = true;
            _Ktip.SetValue(_index, _Cycle, tip);
            // The tip goes 10 px right of the bar if 130 px fits, else 130 px left. Example: Width
            // 800 and X 700 gives 570.
            _Ktip.Location = new Point(tip.X + 130 < Width ? tip.X + 10 : tip.X - 130, 20);
            _Ktip.Show();
            _Ktip.BringToFront();
            ChartView.Invalidate();
        }

        /// <summary>
        /// 右键菜单选中的周期
        /// </summary>
        private void OnCycleMenuClick(object sender, System.EventArgs e)
        {
            // Matched by menu text; renamed or unknown items fall to the daily cycle.
            switch (((MenuItem)sender).Text)
            {
                case "分时图": ChangeCycle(CycleType.分时); break;
                case "周线": ChangeCycle(CycleType.周线); break;
                case "月线": ChangeCycle(CycleType.月线); break;
                case "60分钟线": ChangeCycle(CycleType.分钟60); break;
                case "30分钟线": ChangeCycle(CycleType.分钟30); break;
                case "15分钟线": ChangeCycle(CycleType.分钟15); break;
                case "5分钟线": ChangeCycle(CycleType.分钟5); break;
                case "1分钟线": ChangeCycle(CycleType.分钟1); break;
                default: ChangeCycle(CycleType.日线); break;
            }
        }

        /// <summary>
        /// 三秒后收起提示
        /// </summary>
        private void DelayShutdown()
        {
            if (delayTimer == null)
            {
                // Created once and reused. The tick stops the timer, so it fires only once per
                // start.
                delayTimer = new Timer { Interval = 3000 };
                delayTimer.Tick += delegate
                {
                    delayTimer.Stop();
                    _tip.m_bShowTip = false;
                    _Ktip.Hide();
                };
            }
            // Stop then Start restarts the three seconds, so each call postpones the hide.
            delayTimer.Stop();
            delayTimer.Start();
        }

        /// <summary>
        /// 指数在周期上的K线（有缓存用缓存）和空的输出线
        /// </summary>
        private void InitialOutput(Q_Index index, out List<q_dayBase> list, out outputLines output, CycleType cycle)
        {
            list = StockReqClass.Instance.GetBars(PublicLib.hislib.StockCode.Parse(index.Code).Code, AddressOf(cycle), 使用缓存模式.使用);
            output = new outputLines(list);
            ComputeIndicators(list);
        }

        /// <summary>
        /// 各窗格的线：主图为 MA，量图为 VOL，指标窗格为它的指标；均线周期写入前两个窗格
        /// </summary>
        private void ComputeIndicators(List<q_dayBase> list)
        {
            iManager.cgDatas data = new iManager.cgDatas { dayBases = list.ToArray() };
            // endIndex is Count - 1, so an empty list gives -1.
            iManager.irConfig config = new iManager.irConfig { endIndex = list.Count - 1, type = Formular_Kind.normal, computeType = IndicatorComputeType.FTYPE_DAY };
            foreach (graphicView g in ChartView._mapping)
            {
                // Volume panes get VOL, indicator panes their K_ID, and every other pane MA.
                string name = g.m_lActType == gMapping_TYPE.Type_VOL ? "VOL" : g.m_lActType == gMapping_TYPE.Type_Indic ? g.K_ID : "MA";
                outputLines lines;
                bool calcedAll = false;
                // On failure the pane keeps its previous lines.
                if (iManager.indicatorManager.Instance.computeIndicatorNew(name, data, config, out lines, ref calcedAll, _index, 0, list.Count, _Cycle) == iManager.F_RESULT.RESULT_SUCCESS)
                    g.outputFunction = lines;
            }
            iManager.indicatorContent ma;
            // Needs at least two panes. The first two MA arguments go to panes 0 and 1.
            if (ChartView._mapping.Length > 1 && iManager.indicatorManager.Instance.getIndicatorContent(Formular_Kind.normal, "MA", _Cycle, out ma))
            {
                ChartView._mapping[0].K_CL_R = ma.argValueSet[0];
                ChartView._mapping[1].K_CL_R = ma.argValueSet[1];
            }
        }

        private static string AddressOf(CycleType cycle)
        {
            switch (cycle)
            {
                case CycleType.Day: return PublicLib.hislib.StockAdress.StockQDay;
                case CycleType.Week: return PublicLib.hislib.StockAdress.StockQWeek;
                case CycleType.Month: return PublicLib.hislib.StockAdress.StockQMonth;
                case CycleType.Year: return PublicLib.hislib.StockAdress.StockQYear;
                case CycleType.Minute: return PublicLib.hislib.StockAdress.StockQMin;
                // Other cycles go through GetKCycleAddress.
                default: return StringUtil.GetKCycleAddress(cycle);
            }
        }

        /// <summary>
        /// 补来的K线：是当前周期的就换上并重画各窗格
        /// </summary>
        private void LoadMsgKLineCB(List<q_dayBase> list, Q_Index index, CycleType cycle, int offset)
        {
            // Bars for a cycle other than the current one are dropped, so a late reply cannot
            // replace the shown data.
            if (cycle != _Cycle || list == null)
                return;
            _ListQDays = list;
            ComputeIndicators(list);
            foreach (graphicView g in ChartView._mapping)
                _regionKLines.LoadClip(list, g, index == null ? "" : index.Code, ChartView.Width, ChartView.Height);
            // Refreshed after the data changes, because the selected index may now be past the new
            // list.
            UpDataFocus();
            ChartView.Invalidate();
        }
    }
}
