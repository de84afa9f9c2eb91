/*
 * Lays out a panel with three quote controls stacked in the left pane of a split container and a
 * multi-symbol chart filling the right pane, and links the 合约代码Control to that chart. RequestData
 * and CancelRequst pass the subscribe or cancel call on to all four child controls in the same
 * order. After the host form finishes setup, its Leave event runs UpdateTransparency, which can
 * bring forward a TransparentPanel around the focused control. Dispose removes that Leave
 * subscription.
 */
using CalroVel.Engine.GoldTrade.Core;
using CalroVel.Engine.GoldTrade.View.NTControl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Timer_ = System.Timers.Timer;

namespace CalroVel.WinFormQuote
{
    /// <summary>
    /// 全景决策模块
    /// </summary>
    public class QuanjingPanel : QuoteChildPanel
    {
        private bool m_init = false;
        private System.ComponentModel.IContainer components = null;
        private 合约代码Control singleQuote;
        private 外汇Control singleQuote1;
        private 自选Control singleQuote2;
        private 多品种走势图Control multiquoteChart1;
        private System.Windows.Forms.SplitContainer splitContainer1;

        /// <summary>
        /// The order matters: InitializeComponent creates the child fields that the quote-layout
        /// and chart steps read through the properties, so running those steps first would
        /// dereference null.
        /// </summary>
        public QuanjingPanel()
        {
            InitializeComponent();
            InitializeQuoteData();
            InitializeChart();
        }

        //初始化图表
        private void InitializeChart()
        {
            //图表
            multiquoteChart1.QuoteInitCompleted();
        }

        public void RefreshUI()
        {
         }

        //初始化行情控件
        private void InitializeQuoteData()
        {
            // Docking lays out the last-added control first. Adding the Fill control first makes
            // it take only the space left over. SingleQuote ends up as the topmost 132-pixel band,
            // SingleQuote1 sits below it, and SingleQuote2 fills the rest of Panel1.
            SingleQuote2.Dock = DockStyle.Fill;
            SingleQuote1.Dock = DockStyle.Top;
            SingleQuote1.Height = 132;
            SingleQuote.Dock = DockStyle.Top;
            SingleQuote.Height = 132;
            splitContainer1.Panel1.Controls.Add(SingleQuote2);
            splitContainer1.Panel1.Controls.Add(SingleQuote1);
            splitContainer1.Panel1.Controls.Add(SingleQuote);
            // 合约代码表的选中合约交给走势图
            SingleQuote.Attach(multiquoteChart1);
        }

        /// <summary> 合约代码Control </summary>
        public 合约代码Control SingleQuote { get { return singleQuote; } }
        /// <summary> 外汇Control </summary>
        public 外汇Control SingleQuote1 { get { return singleQuote1; } }
        /// <summary> 自选Control </summary>
        public 自选Control SingleQuote2 { get { return singleQuote2; } }
        /// <summary> 多品种走势图Control </summary>
        public 多品种走势图Control MultiquoteChart { get { return multiquoteChart1; } }

        /// <summary>
        /// Calls AddRequst on each child in turn; CancelRequst undoes this and clears m_init again.
        /// </summary>
        public override void RequestData()
        {
            try
            {
                SingleQuote.AddRequst();
                SingleQuote1.AddRequst();
                SingleQuote2.AddRequst();
                multiquoteChart1.AddRequst();
                if (!m_init)
                {
                    m_init = true;
                }
            }
            catch
            {
            }
        }

        public override void CancelRequst()
        {
            try
            {
                SingleQuote.CancleRequst();
                SingleQuote1.CancleRequst();
                SingleQuote2.CancleRequst();
                multiquoteChart1.CancelRequst();
                m_init = false;
            }
            catch
            {
            }
        }

        private void m_refreshUITimer_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only acts when the form's focused control has this panel as its seventh ancestor. For
        /// example, a control whose parent's parent is this panel returns at the first test, and
        /// one nested three levels deep fails the check before FindAncestor.
        /// </summary>
        void UpdateTransparency(object sender, EventArgs e)
        {
            if (this.FindForm() == null)
            {
                return;
            }
            if (this.FindForm().ActiveControl == null)
            {
                return;
            }
            // A focused control directly in this panel, in one of its direct children, or with no
            // parent has nothing to bring forward; only a deeper one proceeds.
            if (!((this.FindForm().ActiveControl.Parent == this) ||
                (this.FindForm().ActiveControl.Parent == null) ||
                (this.FindForm().ActiveControl.Parent.Parent == this)))
            {
                // Walks the parent chain one step at a time so that no Parent access below runs on
                // null. If any of the seven ancestors is missing, it returns.
                if ((this.FindForm().ActiveControl.Parent == null) ||
                    (this.FindForm().ActiveControl.Parent.Parent == null) ||
                     (this.FindForm().ActiveControl.Parent.Parent.Parent == null) ||
                    (this.FindForm().ActiveControl.Parent.Parent.Parent.Parent == null) ||
                    (this.FindForm().ActiveControl.Parent.Parent.Parent.Parent.Parent == null) ||
                    (this.FindForm().ActiveControl.Parent.Parent.Parent.Parent.Parent.Parent == null) ||
                    (this.FindForm().ActiveControl.Parent.Parent.Parent.Parent.Parent.Parent.Parent == null))
                {
                    return;
                }
                if (this.FindForm().ActiveControl.Parent.Parent.Parent.Parent.Parent.Parent.Parent == this)
                {
                    var panel = CalroVel.Engine.GoldTrade.Core.UIManager.UIUtilities.FindAncestor<TransparentPanel>(this.FindForm().ActiveControl);
                    if ((panel != null) && (panel.Parent != null))
                    {
                        // Moving the panel to index 0 and docking it Fill makes it cover its
                        // parent and draw above its siblings.
                        panel.Parent.Controls.Add(panel);
                        panel.Parent.Controls.SetChildIndex(panel, 0);
                        panel.Dock = DockStyle.Fill;
                        panel.BringToFront();
                    }
                }
            }
        }

        /// <summary>
        /// Removes UpdateTransparency from ActiveChanged or SelectedIndexChanged, depending on the
        /// control's type. Removing a handler that was never added leaves the event unchanged.
        /// </summary>
        void RemoveEventActiveChanged(Control ct)
        {
            if (ct is CalroVel.Engine.GoldTrade.Core.UIManager.ActiveChangedEventHandler)
            {
                CalroVel.Engine.GoldTrade.Core.UIManager.ActiveChangedEventHandler qb = ct as CalroVel.Engine.GoldTrade.Core.UIManager.ActiveChangedEventHandler;
                qb.ActiveChanged -= new CalroVel.Engine.GoldTrade.Core.UIManager.CommEventHandler(UpdateTransparency);
            }
            if (ct is TabControl)
            {
                TabControl qb = ct as TabControl;
                qb.SelectedIndexChanged -= UpdateTransparency;
            }
        }

        public override void ParentInitCompleted()
        {
            // The handler added here is removed in Dispose, so the form does not keep calling this
            // panel after it is disposed.
            FindForm().Leave += UpdateTransparency;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                RemoveEventActiveChanged(this.FindForm());
            }
            // FindForm is null once the panel is detached; in that case there is no form to
            // unsubscribe from.
            if (disposing && this.FindForm() != null)
                this.FindForm().Leave -= UpdateTransparency;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the chart is placed in Panel2 here; InitializeQuoteData fills Panel1 afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.singleQuote = new 合约代码Control();
            this.singleQuote1 = new 外汇Control();
            this.singleQuote2 = new 自选Control();
            this.multiquoteChart1 = new 多品种走势图Control();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel2.Controls.Add(this.multiquoteChart1);
            // 
            // multiquoteChart1
            // 
            this.multiquoteChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiquoteChart1.Name = "multiquoteChart1";
            // 
            // QuanjingPanel
            // 
            this.Controls.Add(this.splitContainer1);
            this.Name = "QuanjingPanel";
            this.ResumeLayout(false);
        }
    }
}
