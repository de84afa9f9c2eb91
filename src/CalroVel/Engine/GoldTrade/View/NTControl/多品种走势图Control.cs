/*
 * A user control that shows two chart controls in the two panels of a split container and loads
 * instruments into them. It also edits the parameters of the requests held in reqTrack. When the
 * control loads, both charts are initialised for the current cycle. Update loads a code into the
 * first chart only. CancelRequst resolves the K-line start and end times, then writes ShowCount,
 * StartTime and EndTime into every request, unless Tag is "对比". AddRequst switches the first
 * request's IndexType when Tag is "对比". Paint draws a green and red bar across the top, and
 * Dispose frees the pens separately.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PublicLib;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    public partial class 多品种走势图Control : UserControl, PublicLib.IObserver
    {
        private bool loadCmpltd = false;
        private int curCtrlNum = 0;
        private int curVisibleKLine = 0;
        private string firstAdress;
        private Timer timer;
        private Pen greenPen;
        private Pen redPen;
        /// <summary>
        /// Value written as the ShowCount parameter of each request in CancelRequst.
        /// </summary>
        private string firstCount;
        private System.ComponentModel.IContainer components;
        private GraphicControl graphicControl1;
        private GraphicControl graphicControl2;
        private System.Windows.Forms.SplitContainer splitContainer1;


        public 多品种走势图Control()
        {
            InitializeComponent();
            this.Load += new EventHandler(this.多品种走势图Control_Load);
        }

        private void 多品种走势图Control_Load(object sender, EventArgs e)
        {
            // The code argument is null here; only the cycle decides how the charts are
            // initialised.
            this.InitKLine(null, Track.curCycle);
            // Set only after both charts have been initialised.
            this.loadCmpltd = true;
        }

        public SplitContainer SPContainer
        {
            get
            {
                return this.splitContainer1;
            }
        }

        public void CancelRequst()
        {
            if (Track.IsArbitrage)
            {
                Track.KLineBegin = Track.ArbitStartDate;//套利合约走势图取Model里面的起始时间
                Track.KLineEnd = Track.ArbitEndDate;
            }
            else
            {
                // Keys have the form "address|time", so with firstAdress "A" and KLineBegin 20 the
                // key is "A|20".
                string str1 = firstAdress + "|" + Track.KLineBegin.ToString();
                string str2 = firstAdress + "|" + Track.KLineEnd.ToString();
                foreach (UpdateRequst.ReqItem req in this.reqTrack[0].Requst)
                {
                    if (req.Key.Equals(str1))
                    {
                        // A matching request's StartTime replaces the begin time. int.Parse throws
                        // if the stored value is not an integer string.
                        Track.KLineBegin = int.Parse(req.Param["StartTime"].ToString());
                    }
                    if (req.Key.Equals(str2))
                    {
                        Track.KLineEnd = int.Parse(req.Param["EndTime"].ToString());
                    }
                }

            }

            foreach (UpdateRequst.ReqItem req in this.reqTrack[0].Requst)
            {
                // Requests are rewritten only when Tag is null or differs from "对比", so comparison
                // views keep their own parameters.
                if ((this.Tag == null) || (string.Compare(this.Tag.ToString(), "对比") != 0))
                {
                    // Existing keys are overwritten and missing ones added, so a key is never
                    // added twice.
                    if (req.Param.ContainsKey("ShowCount"))
                        req.Param["ShowCount"] = firstCount;
                    else
                        req.Param.Add("ShowCount", firstCount);

                    if (Track.IsArbitrage)
                    {

                        if (req.Param.ContainsKey("StartTime"))
                            req.Param["StartTime"] = Track.KLineBegin;
                        else
                            req.Param.Add("StartTime", Track.KLineBegin);

                        if (req.Param.ContainsKey("EndTime"))
                            req.Param["EndTime"] = Track.KLineEnd;
                        else
                            req.Param.Add("EndTime", Track.KLineEnd);
                    }
                    else
                    {
                        if (req.Param.ContainsKey("StartTime"))
                            req.Param["StartTime"] = Track.KLineBegin;
                        else
                            req.Param.Add("StartTime", Track.KLineBegin);

                        if (req.Param.ContainsKey("EndTime"))
                            req.Param["EndTime"] = Track.KLineEnd;
                        else
                            req.Param.Add("EndTime", Track.KLineEnd);
                    }
                }
            }
        }

        public void AddRequst()
        {
            // Only the first request of the first track changes. A tick cycle with the "对比" tag
            // also stops the timer and asks for the time-share line; any other cycle asks for the
            // K-line chart.
            if ((this.Tag != null) && (string.Compare(this.Tag.ToString(), "对比") == 0) && Track.curCycle == CycleType.CT_TICK)
            {
                this.timer.Enabled = false;
                reqTrack[0].Requst[0].Param["IndexType"] = (int)Q_Index.分时线;//分时线
            }
            else if ((this.Tag != null) && (string.Compare(this.Tag.ToString(), "对比") == 0))
            {
                reqTrack[0].Requst[0].Param["IndexType"] = (int)Q_Index.K线图;//K线图
            }
        }

        public void QuoteInitCompleted()
        {
            base.Invalidate();
        }

        /// <summary>
        /// 前 count 个图表显示合约 instCode
        /// </summary>
        private void UpdateVolume(string instCode, int count)
        {
            // The first chart is always loaded; the second is loaded only when count is above 1,
            // so Update(code) affects GC1 alone.
            this.GC1.Load(instCode, Track.curCycle);
            if (count > 1)
                this.GC2.Load(instCode, Track.curCycle);
        }

        private void InitKLine(string code, CycleType cycle)
        {
            // Non-tick cycles initialise both charts with the daily cycle; the tick cycle uses
            // CT_UnKnown.
            if (cycle != CycleType.CT_TICK)
            {
                this.GC1.FullInitKLine(CycleType.CT0_1Day);
                this.GC2.FullInitKLine(CycleType.CT0_1Day);
            }
            else
            {
                this.GC1.FullInitKLine(CycleType.CT_UnKnown);
                this.GC2.FullInitKLine(CycleType.CT_UnKnown);
            }
        }

        private void OnChart1Disposed(object sender, EventArgs e)
        {
        }

        private void OnControlPaint(object sender, PaintEventArgs e)
        {
            if (e.Graphics != null)
            {
                // Splits the top edge at half of GC1's width. With a width of 547, green runs from
                // 0 to 273.5 and red from 273.5 to 547, both at y = 1 with a 2-pixel pen.
                e.Graphics.DrawLine(this.greenPen, 0f, 1f, this.GC1.Width / 2f, 1f);
                e.Graphics.DrawLine(this.redPen, this.GC1.Width / 2f, 1f, this.GC1.Width, 1f);
            }
        }

        private void OnControlMouseMove(object sender, MouseEventArgs e)
        {
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
        }

        private void OnChart2Disposed(object sender, EventArgs e)
        {
        }

        public void SetIndic(string indiName)
        {
            // Both charts share the indicator settings of the first chart.
            this.graphicControl2.IndicInfo = this.graphicControl1.IndicInfo;
        }

        public void Update(string code)
        {
            this.UpdateVolume(code, 1);
        }

        /// <summary>
        /// 图表显示的周期，之后的选择也用这个周期
        /// </summary>
        public CycleType Cycle
        {
            // InitKLine and UpdateVolume read this value, so setting it affects later loads.
            get { return this.Track.curCycle; }
            set { this.Track.curCycle = value; }
        }

        public void Reload(Q_Index q_index)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The pens are not in components, so they are disposed on their own.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                // The pens are created in InitializeComponent, so they exist once the constructor
                // has run.
                this.greenPen.Dispose();
                this.redPen.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is registered in components, so components.Dispose releases it. The second
        /// chart starts hidden. The splitter is placed at half the container width after layout
        /// resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.graphicControl1 = new GraphicControl();
            this.graphicControl2 = new GraphicControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1.Panel1.Controls.Add(graphicControl1);
            this.splitContainer1.Panel2.Controls.Add(graphicControl2);
            this.graphicControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.graphicControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.graphicControl1.Show();
            this.graphicControl2.Hide();
            this.splitContainer1.Orientation = Orientation.Vertical;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.Controls.Add(this.splitContainer1);

            this.graphicControl1.Location = new System.Drawing.Point(0, 0);
            this.graphicControl1.Size = new System.Drawing.Size(547, 922);
            this.graphicControl2.Location = new System.Drawing.Point(0, 0);
            this.graphicControl2.Size = new System.Drawing.Size(547, 922);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);

            this.timer.Interval = 300;
            this.timer.Tick += new EventHandler(this.OnTimerTick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            this.BackColor = System.Drawing.Color.Black;
            this.Size = new System.Drawing.Size(900, 500);
            this.graphicControl2.Disposed += new EventHandler(this.OnChart2Disposed);
            this.graphicControl1.Disposed += new EventHandler(this.OnChart1Disposed);
            base.Paint += new PaintEventHandler(this.OnControlPaint);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);

            splitContainer1.SplitterDistance = this.splitContainer1.Size.Width / 2;

            this.greenPen = new Pen(Color.Green, 2.0f);
            this.redPen = new Pen(Color.Red, 2.0f);
        }
       
        /// <summary>
        /// GC1 and GC2 are the first and second charts, in Panel1 and Panel2.
        /// </summary>
        private GraphicControl GC1
        {
            get
            {
                return this.graphicControl1;
            }
        }

        private GraphicControl GC2
        {
            get
            {
                return this.graphicControl2;
            }
        }
    }
}
