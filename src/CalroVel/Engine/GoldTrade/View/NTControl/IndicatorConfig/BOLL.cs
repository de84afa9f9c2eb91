/*
 * A WinForms control for editing the N and M parameters of the BOLL indicator, which also shows
 * its three line colors. Building it with a cycle type sets the spinner bounds, points the cycle
 * selector at that cycle and loads the stored values. BollN and BollM hold the loaded baseline,
 * while BollNNew and BollMNew hold the edited values. Saving writes the edited pair to three
 * config sections only when it differs from the baseline and the user confirms. After writing, it
 * moves the baseline and raises RefreshIndicatorConfig with indiname.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PublicLib.Struct;
using CalroVel.Information.KLine;
using CalroVel.UI;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    /// <summary>
    /// BOLL指标配置类
    /// </summary>
    public partial class BOLL : UserControl
    {
        public delegate void ConfigRefresh(string indicatorName);
        /// <summary>
        /// Raised only after a confirmed write, with indiname as its argument.
        /// </summary>
        public event ConfigRefresh RefreshIndicatorConfig;


        /// <summary>
        /// Sent to RefreshIndicatorConfig subscribers; the two-argument constructor sets it from
        /// its caller.
        /// </summary>
        private string indiname = "";
        private decimal BollN = 0M;//默认的主图Boll参数N
        private decimal BollM = 0M;//默认的Boll参数M
        private decimal BollNNew = 0M;//修改后的主图Boll参数N
        private decimal BollMNew = 0M;//修改后的Boll参数M

        public BOLL()
        {
            InitializeComponent();
        }

        public BOLL(string _indiname, CycleType _cycletype)
        {
            InitializeComponent();
            Initial(_cycletype);
            // This runs after Initial, so the caller's name replaces any name that Daily or
            // Minute60 set.
            indiname = _indiname;
        }

        private void Initial(CycleType _cycletype)
        {
            // The chained assignment gives both spinners the same bounds, and they are set before
            // ReadConfig assigns the spinner values.
            numBollN.Minimum = numBollM.Minimum = TypeConvert.ToInt32(GblPub.ConfigSpace["MinMaxConfig.ShowMinValue"]);
            numBollN.Maximum = numBollM.Maximum = TypeConvert.ToInt32(GblPub.ConfigSpace["MinMaxConfig.ShowMaxValue"]);
            // A cycle type not listed here leaves the selector as the designer created it.
            switch (_cycletype)
            {
                case CycleType.Minute1: Minute1(); break;
                case CycleType.Minute3: Minute3(); break;
                case CycleType.Minute5: Minute5(); break;
                case CycleType.Minute15: Minute15(); break;
                case CycleType.Minute30: Minute30(); break;
                case CycleType.Minute60: Minute60(); break;
                case CycleType.Minute120: Minute120(); break;
                case CycleType.Daily: Daily(); break;
            }
            ReadConfig();//读取主图布林和副图BOLL线样式
        }

        // 各周期：周期选择框显示该周期，日线和 60 分钟线各有自己的参数节
        private void Minute1() { cboBollEditType.CycleType = CycleType.Mins1; }
        private void Minute3() { cboBollEditType.CycleType = CycleType.Minute3; }
        private void Minute5() { cboBollEditType.CycleType = CycleType.Mins5; }
        private void Minute15() { cboBollEditType.CycleType = CycleType.Mins15; }
        private void Minute30() { cboBollEditType.CycleType = CycleType.Mins30; }
        private void Minute120() { cboBollEditType.CycleType = CycleType.Mins120; }

        private void Minute60()
        {
            SetMinute60IndicatorName(0);
            cboBollEditType.CycleType = CycleType.Mins60;
        }

        private void Daily()
        {
            SetDailyIndicatorName(0);
            cboBollEditType.CycleType = CycleType.Day;
        }

        private void SetDailyIndicatorName(int a)
        {
            indiname = "BOLL_DAY";
        }

        private void SetMinute60IndicatorName(int a)
        {
            indiname = "BOLL_MIN60";
        }

        private void ReadConfig()
        {
            // Baseline and edited fields take the same value, so a freshly built control has no
            // pending change; 20 and 2 are the third arguments of the read for N and M.
            BollNNew = BollN = YE6PPut87V.UcBRIUI50O("BOLL_6", "BOLLN", 20m);
            BollMNew = BollM = YE6PPut87V.UcBRIUI50O("BOLL_6", "BOLLM", 2m);
            numBollN.Value = BollNNew;
            numBollM.Value = BollMNew;

            // Each swatch label and its color combo show the same color, cast from the shared
            // config store.
            lblMasterColor.BackColor = txtLine_MasterColor.SelectedColor = (Color)GblPub.ConfigSpace["NTKLineRenderConfig.BollLineMasterColor"];
            lblSlaveColor.BackColor = txtLine_SlaveColor.SelectedColor = (Color)GblPub.ConfigSpace["NTKLineRenderConfig.BollLineSlaveColor"];
            lblMbColor.BackColor = txtLine_mbColor.SelectedColor = (Color)GblPub.ConfigSpace["NTKLineRenderConfig.BollLinembColor"];
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        /// <returns></returns>
        private bool SaveConfig()
        {
            BollNNew = numBollN.Value;
            BollMNew = numBollM.Value;
            // For example, with the stored N=20 and M=2 left untouched, this returns true with no
            // prompt, no write and no event.
            if (BollNNew == BollN && BollMNew == BollM)
            {
                return true;
            }
            // Answering No returns false: the spinners keep the edited values and the baseline
            // stays the same.
            if (MessageBox.Show("提示：确认修改主图BOLL后，将立即生效！\t\n是否确认修改？", "生影", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
            {
                return false;
            }
            System.Collections.Specialized.NameValueCollection boll = new System.Collections.Specialized.NameValueCollection();
            // A decimal such as 26 is stored as the text "26".
            boll.Add("BOLLN", BollNNew.ToString());//设置修改后BOLLN的值
            boll.Add("BOLLM", BollMNew.ToString());//设置修改后BOLLM的值
            // The same pair goes to all three sections, whatever indiname holds.
            YE6PPut87V.OadBX4YuDn("BOLL_6", boll);//写参数配置文件
            YE6PPut87V.OadBX4YuDn("BOLL_DAY", boll);//写参数配置文件
            YE6PPut87V.OadBX4YuDn("BOLL_MIN60", boll);//写参数配置文件
            // Moving the baseline makes a second Save with the same values return at the unchanged
            // check.
            BollN = BollNNew;//保存后的值作为下次比较的基准
            BollM = BollMNew;
            if (RefreshIndicatorConfig != null)
            {
                RefreshIndicatorConfig(indiname);
            }
            return true;
        }

        /// <summary>
        /// The result of SaveConfig is not used here.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            SaveConfig();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelConfig();
        }

        private void ResetBollN_Click(object sender, EventArgs e)
        {
            // This also resets the baseline, so a later Save compares against the re-read value.
            // For example, with 20 stored and 26 typed, Default shows 20 and Save then finds no
            // change.
            numBollN.Value = BollN = YE6PPut87V.UcBRIUI50O("BOLL_6", "BOLLN", 20m);
        }

        private void ResetBollM_Click(object sender, EventArgs e)
        {
            numBollM.Value = BollM = YE6PPut87V.UcBRIUI50O("BOLL_6", "BOLLM", 2m);
        }

        private void ntBtnbollAdditionU_Click(object sender, EventArgs e)
        {
            // This steps only the N spinner.
            AddParameter("BOLL_DAY");
        }

        private void ntBtnbollReductionU_Click(object sender, EventArgs e)
        {
            ReduceParameter("BOLL_DAY");
        }

        /// <summary>
        /// 取消：回到读入的参数
        /// </summary>
        private void CancelConfig()
        {
            // Nothing is written, and the edited fields match the spinners again.
            numBollN.Value = BollNNew = BollN;
            numBollM.Value = BollMNew = BollM;
        }

        /// <summary>
        /// N 加一，不超过上限
        /// </summary>
        private void AddParameter(string section)
        {
            // The value is held at the upper bound: with Maximum 100 and Value 100, it stays at
            // 100.
            numBollN.Value = Math.Min(numBollN.Maximum, numBollN.Value + 1);
        }

        private void ReduceParameter(string section)
        {
            // The value is held at the lower bound: with Minimum 1 and Value 1, it stays at 1.
            numBollN.Value = Math.Max(numBollN.Minimum, numBollN.Value - 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a parameter tab and a color tab, with Save and Cancel placed outside the tab
        /// control; Default is wired to the N reset first and then to the M reset.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ntTabControl = new CalroVel.UI.NTTabControl();
            this.tabParametersConfig = new System.Windows.Forms.TabPage();
            this.ntLbMasterColor = new CalroVel.UI.NTLabel();
            this.numBollN = new CalroVel.UI.NTNumericUpDown();
            this.cboBollEditType = new CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl.QCoboBoxControl();
            this.ntLabel1 = new CalroVel.UI.NTLabel();
            this.numBollM = new CalroVel.UI.NTNumericUpDown();
            this.btnCancel = new CalroVel.UI.NTButton();
            this.BtnSave = new CalroVel.UI.NTButton();
            this.ntBtnbollReductionU = new CalroVel.UI.NTButton();
            this.ntBtnbollAdditionU = new CalroVel.UI.NTButton();
            this.btnDefault = new CalroVel.UI.NTButton();
            this.ColorDialog1 = new System.Windows.Forms.ColorDialog();
            this.txtLine_MasterColor = new CalroVel.UI.NTColorComboBox();
            this.txtLine_SlaveColor = new CalroVel.UI.NTColorComboBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblMasterColor = new CalroVel.UI.NTLabel();
            this.lblSlaveColor = new CalroVel.UI.NTLabel();
            this.txtLine_mbColor = new CalroVel.UI.NTColorComboBox();
            this.lblMbColor = new CalroVel.UI.NTLabel();
            this.ntTabControl.SuspendLayout();
            this.tabParametersConfig.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ntTabControl
            // 
            this.ntTabControl.Controls.Add(this.tabParametersConfig);
            this.ntTabControl.Controls.Add(this.tabPage1);
            this.ntTabControl.Location = new System.Drawing.Point(0, 0);
            this.ntTabControl.Size = new System.Drawing.Size(320, 170);
            this.ntTabControl.TabIndex = 0;
            // 
            // tabParametersConfig
            // 
            this.tabParametersConfig.Controls.Add(this.cboBollEditType);
            this.tabParametersConfig.Controls.Add(this.ntLbMasterColor);
            this.tabParametersConfig.Controls.Add(this.numBollN);
            this.tabParametersConfig.Controls.Add(this.ntLabel1);
            this.tabParametersConfig.Controls.Add(this.numBollM);
            this.tabParametersConfig.Controls.Add(this.ntBtnbollAdditionU);
            this.tabParametersConfig.Controls.Add(this.ntBtnbollReductionU);
            this.tabParametersConfig.Controls.Add(this.btnDefault);
            this.tabParametersConfig.Text = "参数设置";
            // 
            // cboBollEditType
            // 
            this.cboBollEditType.Location = new System.Drawing.Point(10, 10);
            this.cboBollEditType.Size = new System.Drawing.Size(140, 22);
            // 
            // ntLbMasterColor
            // 
            this.ntLbMasterColor.Location = new System.Drawing.Point(10, 45);
            this.ntLbMasterColor.Size = new System.Drawing.Size(40, 20);
            this.ntLbMasterColor.Text = "N:";
            // 
            // numBollN
            // 
            this.numBollN.Location = new System.Drawing.Point(55, 43);
            this.numBollN.Size = new System.Drawing.Size(80, 22);
            // 
            // ntLabel1
            // 
            this.ntLabel1.Location = new System.Drawing.Point(10, 75);
            this.ntLabel1.Size = new System.Drawing.Size(40, 20);
            this.ntLabel1.Text = "M:";
            // 
            // numBollM
            // 
            this.numBollM.Location = new System.Drawing.Point(55, 73);
            this.numBollM.Size = new System.Drawing.Size(80, 22);
            // 
            // ntBtnbollAdditionU
            // 
            this.ntBtnbollAdditionU.Location = new System.Drawing.Point(145, 43);
            this.ntBtnbollAdditionU.Size = new System.Drawing.Size(30, 22);
            this.ntBtnbollAdditionU.Text = "+";
            this.ntBtnbollAdditionU.Click += new System.EventHandler(this.ntBtnbollAdditionU_Click);
            // 
            // ntBtnbollReductionU
            // 
            this.ntBtnbollReductionU.Location = new System.Drawing.Point(180, 43);
            this.ntBtnbollReductionU.Size = new System.Drawing.Size(30, 22);
            this.ntBtnbollReductionU.Text = "-";
            this.ntBtnbollReductionU.Click += new System.EventHandler(this.ntBtnbollReductionU_Click);
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(145, 73);
            this.btnDefault.Size = new System.Drawing.Size(65, 22);
            this.btnDefault.Text = "默认";
            this.btnDefault.Click += new System.EventHandler(this.ResetBollN_Click);
            this.btnDefault.Click += new System.EventHandler(this.ResetBollM_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtLine_MasterColor);
            this.tabPage1.Controls.Add(this.lblMasterColor);
            this.tabPage1.Controls.Add(this.txtLine_SlaveColor);
            this.tabPage1.Controls.Add(this.lblSlaveColor);
            this.tabPage1.Controls.Add(this.txtLine_mbColor);
            this.tabPage1.Controls.Add(this.lblMbColor);
            this.tabPage1.Text = "线条颜色";
            // 
            // txtLine_MasterColor
            // 
            this.txtLine_MasterColor.Location = new System.Drawing.Point(10, 10);
            this.txtLine_MasterColor.Size = new System.Drawing.Size(120, 22);
            // 
            // lblMasterColor
            // 
            this.lblMasterColor.Location = new System.Drawing.Point(140, 10);
            this.lblMasterColor.Size = new System.Drawing.Size(30, 20);
            // 
            // txtLine_SlaveColor
            // 
            this.txtLine_SlaveColor.Location = new System.Drawing.Point(10, 40);
            this.txtLine_SlaveColor.Size = new System.Drawing.Size(120, 22);
            // 
            // lblSlaveColor
            // 
            this.lblSlaveColor.Location = new System.Drawing.Point(140, 40);
            this.lblSlaveColor.Size = new System.Drawing.Size(30, 20);
            // 
            // txtLine_mbColor
            // 
            this.txtLine_mbColor.Location = new System.Drawing.Point(10, 70);
            this.txtLine_mbColor.Size = new System.Drawing.Size(120, 22);
            // 
            // lblMbColor
            // 
            this.lblMbColor.Location = new System.Drawing.Point(140, 70);
            this.lblMbColor.Size = new System.Drawing.Size(30, 20);
            // 
            // BtnSave
            // 
            this.BtnSave.Location = new System.Drawing.Point(150, 175);
            this.BtnSave.Size = new System.Drawing.Size(75, 25);
            this.BtnSave.Text = "保存";
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(235, 175);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BOLL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ntTabControl);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.btnCancel);
            this.Name = "BOLL";
            this.Size = new System.Drawing.Size(320, 210);
            this.ntTabControl.ResumeLayout(false);
            this.tabParametersConfig.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        private NTTabControl ntTabControl;
        private System.Windows.Forms.TabPage tabParametersConfig;
        private System.Windows.Forms.TabPage tabPage1;
        private NTQueryControl.QCoboBoxControl cboBollEditType;
        private NTNumericUpDown numBollN;
        private NTButton btnCancel;
        private NTButton BtnSave;
        private NTNumericUpDown numBollM;
        private NTButton ntBtnbollReductionU;
        private NTLabel ntLabel1;
        private NTLabel ntLbMasterColor;
        private NTButton ntBtnbollAdditionU;
        private NTButton btnDefault;
        private System.Windows.Forms.ColorDialog ColorDialog1;
        private NTColorComboBox txtLine_mbColor;
        private NTColorComboBox txtLine_MasterColor;
        private NTLabel lblSlaveColor;
        private NTLabel lblMasterColor;
        private NTColorComboBox txtLine_SlaveColor;
        private NTLabel lblMbColor;
    }
}
