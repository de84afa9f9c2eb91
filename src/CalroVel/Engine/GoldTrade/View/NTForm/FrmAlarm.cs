/*
 * Shows a borderless popup for gold-trade price alarms, one at a time. Becoming visible starts
 * checkTimer. On the UI thread and under the shared alarm list's lock, its tick picks the first
 * alarm in Notice or Delay state when none is shown or the shown one is in Remove state, and fills
 * the labels. fadeTimer then raises the opacity, or lowers it and hides the form once nothing is
 * pending. Activating the popup marks the shown alarm Remove and deletes it through the local or
 * remote alarm service when the stored copy agrees. Clicking the bottom panel snoozes the alarm by
 * saving a DelayAlarm.
 */
namespace CalroVel.Engine.GoldTrade.View.NTForm
{
    using CalroVel.Applicaton.GoldTrade;
    using CalroVel.Domain.GoldTrade;
    using CalroVel.Domain.GoldTrade.State;
    using CalroVel.Engine.GoldTrade.Delegate;
    using CalroVel.Engine.GoldTrade.Message.Thread;
    using CalroVel.Engine.GoldTrade.View.NTForm.Alarm;
    using CalroVel.UI;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class FrmAlarm : Form
    {
        private Image defaultImage;
        /// <summary>
        /// Holds the panel's normal background while the hover image is displayed, so the next
        /// hover event can restore it.
        /// </summary>
        private Image savedBackgroundImage;
        /// <summary>
        /// This field and the brush below are rebuilt on every paint of either panel and carry no
        /// state between paints.
        /// </summary>
        private ColorBlend colorBlend;
        private LinearGradientBrush gradientBrush;
        /// <summary>
        /// The alarm on screen. While it is non-null and not in Remove state, the check timer
        /// leaves it in place; it is cleared after fade-out, after removal, or when nothing is
        /// pending.
        /// </summary>
        private CalroVel.Domain.GoldTrade.Alarm currentAlarm;
        /// <summary>
        /// Selects the branch in FadeTimer_Tick: true raises opacity, false lowers it.
        /// </summary>
        private bool fadingIn;
        private IContainer components;
        private NTLabel lblMore;
        private NTLabel lblName;
        private NTLabel lblTitle;
        private Timer fadeTimer;
        private Timer checkTimer;
        private NTPanel pnlMore;
        private NTPanel pnlContent;
        private NTLabel lblAlarmType;
        private NTLabel lblPrice;
        private NTLabel lblCondition;

        [DllImport("user32", EntryPoint = "AnimateWindow")]
        private static extern bool AnimateWindow(IntPtr hWnd, int time, int flags);

        public FrmAlarm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Pre-sets currentAlarm, but the labels are still filled only by CheckTimer_Tick, which
        /// loads nothing new until this alarm reaches Remove state.
        /// </summary>
        public FrmAlarm(CalroVel.Domain.GoldTrade.Alarm alarm)
        {
            this.currentAlarm = alarm;
            this.InitializeComponent();
        }

        /// <summary>
        /// Each tick moves opacity by 0.02, so a full fade from 0 to 1 or back takes 50 ticks. At
        /// the default 100 ms timer interval that is about five seconds.
        /// </summary>
        private void FadeTimer_Tick(object sender, EventArgs e)
        {
            // fadingIn is set when the check timer loads a new alarm; fully shown, the popup stays
            // until the alarm is dismissed or snoozed.
            if (this.fadingIn)
            {
                base.Opacity += 0.02;
                if (base.Opacity >= 1.0)
                {
                    this.fadingIn = false;
                    this.fadeTimer.Stop();
                }
            }
            else
            {
                // The fade timer is disabled while the check timer reassigns it and once a fade-in
                // is complete, so this branch disposes the timer after it has been stopped
                // elsewhere and tells the unread-alarm list the current alarm is done.
                if (!this.fadeTimer.Enabled)
                {
                    this.fadeTimer.Dispose();
                    this.fadeTimer = null;
                    RefreshUnAlarmListDelegate.GetInstance().RefreshUnAlarmList(this.currentAlarm, true);
                }
                base.Opacity -= 0.02;
                // Once opacity reaches zero the form hides; CheckTimer_Tick then does nothing
                // until the form is visible again.
                if (base.Opacity <= 0.0)
                {
                    this.currentAlarm = null;
                    base.Visible = false;
                }
                // Later check ticks run every 20 ms instead of the initial 6 ms set in
                // InitializeComponent.
                this.checkTimer.Interval = 20;
            }
        }

        /// <summary>
        /// Each MouseHover event flips between the hover image and the saved one, keyed on
        /// HoverState 0 or 1; any other HoverState value leaves the panel unchanged.
        /// </summary>
        private void PnlMore_MouseHover(object sender, EventArgs e)
        {
            if (this.pnlMore.HoverState == 0)
            {
                this.savedBackgroundImage = this.pnlMore.BackgroundImage;
                this.pnlMore.BackgroundImage = global::CalroVel.Engine.GoldTrade.Properties.Resources.btnmore_hover;
                this.pnlMore.HoverState = 1;
            }
            else if (this.pnlMore.HoverState == 1)
            {
                this.pnlMore.BackgroundImage = this.savedBackgroundImage;
                this.pnlMore.HoverState = 0;
                this.pnlMore.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        /// <summary>
        /// The selection runs under the alarm list's SyncRoot, so other holders of that lock cannot
        /// change the list while it is scanned.
        /// </summary>
        private void CheckTimer_Tick(object sender, EventArgs e)
        {
            HashedSet alarmList = Config.GetInstance().getgoldAlarmList();
            lock (alarmList.SyncRoot)
            {
                // Example: with currentAlarm in Remove state and the list holding A (Notice), B
                // (Remove) and C (Delay), pendingAlarms becomes [A, C] and A is shown, with order
                // following the set's enumeration.
                if (base.Visible && ((this.currentAlarm == null) || ((this.currentAlarm != null) && this.currentAlarm.State.Equals(AlarmCondition.Remove))))
                {
                    ArrayList pendingAlarms = new ArrayList();
                    foreach (CalroVel.Domain.GoldTrade.Alarm alarm in alarmList)
                    {
                        if ((alarm.State == AlarmCondition.Notice) || (alarm.State == AlarmCondition.Delay))
                        {
                            pendingAlarms.Add(alarm);
                        }
                    }
                    // Off the UI thread, the whole tick is re-posted to the form's thread and the
                    // list gathered here is discarded; the re-posted call scans the list again
                    // under the lock.
                    if (base.InvokeRequired)
                    {
                        base.BeginInvoke(new EventHandler(this.CheckTimer_Tick), new object[] { sender, e });
                    }
                    else
                    {
                        // Disabling fadeTimer before choosing a branch and re-enabling it at the
                        // end restarts its interval, so the next fade step comes a full interval
                        // later.
                        this.fadeTimer.Enabled = false;
                        if (pendingAlarms.Count > 0)
                        {
                            this.currentAlarm = (CalroVel.Domain.GoldTrade.Alarm) pendingAlarms[0];
                            this.lblName.Text = this.currentAlarm.Quote.GetCnName();
                            this.lblPrice.Text = this.currentAlarm.Quote.LastPrice.ToString();
                            this.lblCondition.Text = this.currentAlarm.getAlarmConditionStr();
                            // When the alarm has more than one condition type, a fixed generic
                            // text is shown instead of the alarm's type string.
                            if (this.currentAlarm.ConditionTypeList.Count > 1)
                            {
                                this.lblAlarmType.Text = "价格到达";
                            }
                            else
                            {
                                this.lblAlarmType.Text = this.currentAlarm.getAlarmTypeString(this.currentAlarm);
                            }
                            this.lblTitle.Text = this.currentAlarm.getAlarmTypeString(this.currentAlarm);
                            this.fadingIn = true;
                        }
                        else
                        {
                            // With nothing left to show, the popup fades out; checking stops so the
                            // fade is not restarted on every tick.
                            this.currentAlarm = null;
                            this.checkTimer.Stop();
                            this.fadeTimer.Start();
                        }
                        this.fadeTimer.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the bottom panel with a vertical three-stop gradient: the first color at the top
        /// edge, the second at mid-height and the third at the bottom.
        /// </summary>
        private void PnlMore_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Rectangle rect = this.pnlMore.ClientRectangle;
            this.colorBlend = new ColorBlend();
            this.colorBlend.Colors = new Color[] { Color.FromArgb(0x22, 0xda, 0xf7), Color.FromArgb(0x8e, 0xe9, 0xfb), Color.FromArgb(0xb5, 0xf2, 0xfc) };
            this.colorBlend.Positions = new float[] { 0f, 0.5f, 1f };
            // The endpoint colors are placeholders that InterpolationColors overrides. A new brush
            // is made on every paint and disposed once it has filled.
            this.gradientBrush = new LinearGradientBrush(rect, Color.Black, Color.Black, LinearGradientMode.Vertical);
            this.gradientBrush.InterpolationColors = this.colorBlend;
            graphics.FillRectangle(this.gradientBrush, rect);
            this.gradientBrush.Dispose();
        }

        /// <summary>
        /// Uses the same gradient fill as PnlMore_Paint, with the content panel's own three colors.
        /// </summary>
        private void PnlContent_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Rectangle rect = this.pnlContent.ClientRectangle;
            this.colorBlend = new ColorBlend();
            this.colorBlend.Colors = new Color[] { Color.FromArgb(0xff, 0x52, 0x79), Color.FromArgb(0xff, 0xa6, 0xb2), Color.FromArgb(0xff, 0xc0, 0xcb) };
            this.colorBlend.Positions = new float[] { 0f, 0.5f, 1f };
            this.gradientBrush = new LinearGradientBrush(rect, Color.Black, Color.Black, LinearGradientMode.Vertical);
            this.gradientBrush.InterpolationColors = this.colorBlend;
            graphics.FillRectangle(this.gradientBrush, rect);
            this.gradientBrush.Dispose();
        }

        /// <summary>
        /// Runs when the user activates the popup, since ShowWithoutActivation keeps Show from
        /// activating it.
        /// </summary>
        private void FrmAlarm_Activated(object sender, EventArgs e)
        {
            // A stopped check timer is started again, so the next pending alarm is shown.
            if (!this.checkTimer.Enabled)
            {
                this.checkTimer.Start();
            }
            // Cancels any fade-in in progress, so the next fade tick lowers opacity instead.
            this.fadingIn = false;
            if (this.currentAlarm != null)
            {
                // The in-memory alarm is marked Remove first, which lets CheckTimer_Tick replace
                // it even if the service still keeps it.
                this.currentAlarm.State = AlarmCondition.Remove;
                IAlarmService service;
                RefreshUnAlarmListDelegate.GetInstance().RefreshUnAlarmList(this.currentAlarm, true);
                if (this.currentAlarm.getIsLocal())
                {
                    service = LocalAlarmService.GetInstance();
                }
                else
                {
                    service = AlarmService.GetInstance();
                }
                // Deletion happens only when the copy found by Id also reports Remove; otherwise
                // currentAlarm stays set.
                if (service.FindOne(this.currentAlarm.Id).State.Equals(AlarmCondition.Remove))
                {
                    service.Remove(this.currentAlarm);
                    this.currentAlarm = null;
                    // Passes the alarm thread's configured flag and the product code to
                    // Base.FinishWork once the alarm has been removed.
                    Base.FinishWork(Config.GetThreadFlag(AlarmThread.Flag), Config.ProductCode);
                }
            }
        }

        /// <summary>
        /// Snoozes the shown alarm when the bottom panel or its arrow label is clicked. It records
        /// the Delay state, then saves a new DelayAlarm in Notice state that points back to the
        /// original by Id and carries its Delay value as DelayCount.
        /// </summary>
        private void Delay_Click(object sender, EventArgs e)
        {
            this.currentAlarm.State = AlarmCondition.Delay;
            IAlarmService service;
            RefreshUnAlarmListDelegate.GetInstance().RefreshUnAlarmList(this.currentAlarm, true);
            if (this.currentAlarm.getIsLocal())
            {
                service = LocalAlarmService.GetInstance();
            }
            else
            {
                service = AlarmService.GetInstance();
            }
            if (service.FindOne(this.currentAlarm.Id).State.Equals(AlarmCondition.Delay))
            {
                DelayAlarm alarm = new DelayAlarm();
                alarm.State = AlarmCondition.Notice;
                alarm.OriginalAlarmId = this.currentAlarm.Id;
                // ProductCode must be in a Guid string format; otherwise the Guid constructor
                // throws FormatException before anything is saved.
                alarm.OriginalId = new Guid(this.currentAlarm.ProductCode);
                alarm.DelayCount = this.currentAlarm.Delay;
                alarm.CreateTime = DateTime.Now;
                alarm.ModifyTime = DateTime.Now;
                alarm.TouchPadId = this.currentAlarm.TouchPadId;
                alarm.ShopId = this.currentAlarm.ShopId;
                alarm.CompanyId = this.currentAlarm.CompanyId;
                DelayAlarmService.GetInstance().Save(alarm);
                // Hiding leaves currentAlarm set in Delay state, so checks after the form is shown
                // again keep it on screen until it becomes Remove.
                base.Hide();
            }
        }

        /// <summary>
        /// Both timers are added to components, so Dispose releases them with the container.
        /// checkTimer starts at a 6 ms interval, while fadeTimer keeps the Timer default of 100 ms.
        /// Clicks on both pnlMore and lblMore go to Delay_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FrmAlarm));
            this.lblPrice = new NTLabel();
            this.lblName = new NTLabel();
            this.lblTitle = new NTLabel();
            this.lblCondition = new NTLabel();
            this.pnlMore = new NTPanel();
            this.lblMore = new NTLabel();
            this.pnlContent = new NTPanel();
            this.lblAlarmType = new NTLabel();
            this.fadeTimer = new Timer(this.components);
            this.checkTimer = new Timer(this.components);
            this.pnlMore.SuspendLayout();
            this.pnlContent.SuspendLayout();
            base.SuspendLayout();
            this.lblPrice.AutoSize = true;
            this.lblPrice.BackColor = Color.Transparent;
            this.lblPrice.Font = new Font("宋体", 15f);
            this.lblPrice.ForeColor = Color.White;
            this.lblPrice.Location = new Point(7, 30);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new Size(22, 22);
            this.lblPrice.TabIndex = 8;
            this.lblPrice.Text = "#";
            this.lblName.AutoSize = true;
            this.lblName.BackColor = Color.Transparent;
            this.lblName.Font = new Font("宋体", 21.75f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lblName.ForeColor = Color.White;
            this.lblName.Location = new Point(80, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(55, 30);
            this.lblName.TabIndex = 7;
            this.lblName.Text = "主题";
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("宋体", 11.25f);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(52, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(124, 15);
            this.lblTitle.TabIndex = 5;
            this.lblTitle.Text = "您有一条盯盘提醒";
            this.lblCondition.AutoSize = true;
            this.lblCondition.BackColor = Color.Transparent;
            this.lblCondition.Font = new Font("宋体", 10.5f);
            this.lblCondition.ForeColor = Color.White;
            this.lblCondition.Location = new Point(33, 25);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Size = new Size(63, 14);
            this.lblCondition.TabIndex = 2;
            this.lblCondition.Text = "跌破预警";
            this.lblCondition.TextAlign = ContentAlignment.MiddleCenter;
            this.pnlMore.BackgroundImage = global::CalroVel.Engine.GoldTrade.Properties.Resources.btnmore;
            this.pnlMore.BackgroundImageLayout = ImageLayout.Center;
            this.pnlMore.Controls.Add(this.lblMore);
            this.pnlMore.Dock = DockStyle.Bottom;
            this.pnlMore.ForeColor = Color.White;
            this.pnlMore.GoldenHoverImage = null;
            this.pnlMore.HoverState = 0;
            this.pnlMore.Location = new Point(0, 127);
            this.pnlMore.Name = "pnlMore";
            this.pnlMore.Size = new Size(249, 36);
            this.pnlMore.TabIndex = 1;
            this.pnlMore.Paint += new PaintEventHandler(this.PnlMore_Paint);
            this.lblMore.AutoSize = true;
            this.lblMore.BackColor = Color.Transparent;
            this.lblMore.Font = new Font("宋体", 12f, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lblMore.ForeColor = Color.White;
            this.lblMore.Location = new Point(201, 12);
            this.lblMore.Name = "lblMore";
            this.lblMore.Size = new Size(17, 16);
            this.lblMore.TabIndex = 0;
            this.lblMore.Text = "》";
            this.pnlContent.BackgroundImageLayout = ImageLayout.Center;
            this.pnlContent.Controls.Add(this.lblCondition);
            this.pnlContent.Controls.Add(this.lblAlarmType);
            this.pnlContent.Controls.Add(this.lblPrice);
            this.pnlContent.Controls.Add(this.lblName);
            this.pnlContent.Controls.Add(this.lblTitle);
            this.pnlContent.Dock = DockStyle.Fill;
            this.pnlContent.ForeColor = Color.White;
            this.pnlContent.GoldenHoverImage = null;
            this.pnlContent.HoverState = 0;
            this.pnlContent.Location = new Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new Size(117, 127);
            this.pnlContent.TabIndex = 9;
            this.pnlContent.Paint += new PaintEventHandler(this.PnlContent_Paint);
            this.lblAlarmType.AutoSize = true;
            this.lblAlarmType.BackColor = Color.Transparent;
            this.lblAlarmType.Font = new Font("宋体", 10.5f);
            this.lblAlarmType.ForeColor = Color.White;
            this.lblAlarmType.Location = new Point(33, 24);
            this.lblAlarmType.MinimumSize = new Size(64, 12);
            this.lblAlarmType.Name = "lblAlarmType";
            this.lblAlarmType.Size = new Size(64, 12);
            this.lblAlarmType.TabIndex = 1;
            this.lblAlarmType.Text = "跌破";
            this.lblAlarmType.TextAlign = ContentAlignment.MiddleLeft;
            this.fadeTimer.Tick += new EventHandler(this.FadeTimer_Tick);
            this.checkTimer.Interval = 6;
            this.checkTimer.Tick += new EventHandler(this.CheckTimer_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            base.ClientSize = new Size(249, 163);
            base.Controls.Add(this.pnlContent);
            base.Controls.Add(this.pnlMore);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAlarm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "预警";
            base.Activated += new EventHandler(this.FrmAlarm_Activated);
            this.pnlMore.ResumeLayout(false);
            this.pnlMore.PerformLayout();
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.pnlMore.Click += new EventHandler(this.Delay_Click);
            this.lblMore.Click += new EventHandler(this.Delay_Click);
            this.pnlMore.MouseHover += new EventHandler(this.PnlMore_MouseHover);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Checking for pending alarms starts whenever the popup is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Hiding stops nothing here; checkTimer keeps ticking, but CheckTimer_Tick skips its
            // work while the form is not visible.
            if (base.Visible)
            {
                this.checkTimer.Start();
            }
        }

        /// <summary>
        /// Returning true lets the popup appear without taking focus from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }
    }
}
