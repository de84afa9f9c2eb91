/*
 * Edits a CCI indicator's settings: one period per chart cycle and one shared line colour, read
 * from and written to iManager.IndicatorParams under indicatorName. The named constructor must set
 * indicatorName before loading colours and cycle, because both reads depend on it. Each cycle
 * change reloads the default and saved periods; OK and Apply validate, save, then raise
 * RefreshIndicatorConfig. Cancel and Default change only the period box.
 */
using CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl;
using CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl;
using CalroVel.UI;
using PublicLib.Struct;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class CciIndicatorConfigControl : UserControl
    {
        /// <summary>
        /// Leaves indicatorName unset and loads no settings; only the named constructor fills the
        /// control.
        /// </summary>
        public CciIndicatorConfigControl() { InitializeComponent(); WireButtons(); }
        private string indicatorName;
        /// <summary>
        /// Period last loaded or applied; Cancel puts the box back to it.
        /// </summary>
        private decimal currentPeriod;
        /// <summary>
        /// Reloaded on every cycle change, so Default uses the selected cycle's default.
        /// </summary>
        private decimal defaultPeriod;
        public delegate void ConfigRefresh();
        /// <summary>
        /// Backing delegate for the event below; ApplyConfig invokes it after saving.
        /// </summary>
        private ConfigRefresh refreshIndicatorConfig;
        public event ConfigRefresh RefreshIndicatorConfig
        {
            add { refreshIndicatorConfig += value; }
            remove { refreshIndicatorConfig -= value; }
        }
        public CciIndicatorConfigControl(string _indiname, CycleType _cycletype)
        {
            InitializeComponent();
            WireButtons();
            indicatorName = _indiname;
            InitLineColors();
            InitCycleType(_cycletype);
        }
        private void WireButtons()
        {
            cancelButton.Click += cancelButton_Click;
            okButton.Click += okButton_Click;
            applyButton.Click += applyButton_Click;
            defaultButton.Click += defaultButton_Click;
            helpButton.Click += helpButton_Click;
            lineColorComboBox.SelectedIndexChanged += lineColorComboBox_SelectedIndexChanged;
        }
        private void InitCycleType(CycleType cycletype)
        {
            cycleComboBox.CycleType = cycletype;
            cycleComboBox.ChangeCycleEvent += SetCycleType;
            // Called directly so the starting cycle's settings load without waiting for a change
            // event.
            SetCycleType(cycletype);
        }
        private void SetCycleType(CycleType cycletype)
        {
            LoadConfig();
        }
        /// <summary>
        /// 选中周期保存过的周期参数，没有时为默认值
        /// </summary>
        private void LoadConfig()
        {
            LoadDefaultConfig();
            // Element 0 of the stored array is cast to int, so a stored 14.7 shows as 14.
            SetPeriod((int)iManager.IndicatorParams.Get(indicatorName, cycleComboBox.CycleType)[0]);
        }
        private void LoadDefaultConfig()
        {
            SetDefaultPeriod((int)iManager.IndicatorParams.Defaults(indicatorName)[0]);
        }
        private void InitLineColors()
        {
            lineColorComboBox.Items.AddRange(new object[] { Color.White, Color.Yellow, Color.Magenta, Color.Lime, Color.Cyan, Color.Red });
            lineColorComboBox.SelectedColor = iManager.IndicatorParams.GetColor(indicatorName, 0, Color.White);
        }
        private void SetPeriod(int period)
        {
            currentPeriod = period;
            periodNumericUpDown.Value = currentPeriod;
        }
        private void SetDefaultPeriod(int period)
        {
            defaultPeriod = period;
        }
        /// <summary>
        /// 周期至少为 2（平均绝对偏差要两根K线），不超过 1000
        /// </summary>
        private bool ValidateInput()
        {
            // Designer sets Maximum to 1000 but no Minimum, so this check is what rejects 0 or 1;
            // OK and Apply then do nothing, with no message.
            return periodNumericUpDown.Value >= 2 && periodNumericUpDown.Value <= 1000;
        }
        /// <summary>
        /// 保存选中周期的参数和线色，并通知刷新
        /// </summary>
        private void ApplyConfig()
        {
            currentPeriod = periodNumericUpDown.Value;
            // Saved only for the selected cycle, as a one-element float array matching what
            // LoadConfig reads.
            iManager.IndicatorParams.Set(indicatorName, cycleComboBox.CycleType, new[] { (float)currentPeriod });
            // Colour is keyed by line index, not cycle, so it applies to every cycle.
            iManager.IndicatorParams.SetColor(indicatorName, 0, lineColorComboBox.SelectedColor);
            // Null when nothing has subscribed.
            if (refreshIndicatorConfig != null)
                refreshIndicatorConfig();
        }
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Colour choice is not reverted here.
            periodNumericUpDown.Value = currentPeriod;
            // The control may be hosted without a form; on a modal form, setting DialogResult
            // closes it.
            if (ParentForm != null)
                ParentForm.DialogResult = DialogResult.Cancel;
        }
        private void okButton_Click(object sender, EventArgs e)
        {
            // Invalid input keeps the dialog open and saves nothing.
            if (!ValidateInput())
                return;
            ApplyConfig();
            if (ParentForm != null)
                ParentForm.DialogResult = DialogResult.OK;
        }
        private void applyButton_Click(object sender, EventArgs e)
        {
            if (ValidateInput())
                ApplyConfig();
        }
        private void defaultButton_Click(object sender, EventArgs e)
        {
            // Nothing is saved until OK or Apply.
            periodNumericUpDown.Value = defaultPeriod;
        }
        private void helpButton_Click(object sender, EventArgs e)
        {
            NTMessageBox.Show("CCI 顺势指标：典型价与其 N 周期均值之差，除以 0.015 倍的平均绝对偏差。");
        }
        private void lineColorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Previews the chosen colour on the label; ApplyConfig stores it.
            line1Label.ForeColor = lineColorComboBox.SelectedColor;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new CalroVel.UI.NTTabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.periodLabel = new CalroVel.UI.NTLabel();
            this.periodNumericUpDown = new CalroVel.UI.NTNumericUpDown();
            this.cycleComboBox = new CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl.QCoboBoxControl();
            this.lineTabPage = new System.Windows.Forms.TabPage();
            this.lineLabel = new CalroVel.UI.NTLabel();
            this.line1Label = new CalroVel.UI.NTLabel();
            this.lineColorComboBox = new CalroVel.UI.NTColorComboBox();
            this.cancelButton = new CalroVel.UI.NTButton();
            this.okButton = new CalroVel.UI.NTButton();
            this.applyButton = new CalroVel.UI.NTButton();
            this.defaultButton = new CalroVel.UI.NTButton();
            this.helpButton = new CalroVel.UI.NTButton();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.tabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.lineTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.generalTabPage);
            this.tabControl.Controls.Add(this.lineTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(227, 126);
            this.tabControl.TabIndex = 0;
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.periodLabel);
            this.generalTabPage.Controls.Add(this.periodNumericUpDown);
            this.generalTabPage.Controls.Add(this.cycleComboBox);
            this.generalTabPage.Location = new System.Drawing.Point(4, 22);
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.generalTabPage.Size = new System.Drawing.Size(219, 100);
            this.generalTabPage.TabIndex = 0;
            this.generalTabPage.Text = "常规设置";
            this.generalTabPage.UseVisualStyleBackColor = true;
            // 
            // periodLabel
            // 
            this.periodLabel.AutoSize = true;
            this.periodLabel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.periodLabel.Location = new System.Drawing.Point(9, 17);
            this.periodLabel.Name = "periodLabel";
            this.periodLabel.Size = new System.Drawing.Size(53, 19);
            this.periodLabel.TabIndex = 10;
            this.periodLabel.Text = "指标周期";
            this.periodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // periodNumericUpDown
            // 
            this.periodNumericUpDown.Location = new System.Drawing.Point(156, 13);
            this.periodNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.periodNumericUpDown.Name = "periodNumericUpDown";
            this.periodNumericUpDown.ShowUpDown = false;
            this.periodNumericUpDown.Size = new System.Drawing.Size(50, 26);
            this.periodNumericUpDown.TabIndex = 9;
            this.periodNumericUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // cycleComboBox
            // 
            this.cycleComboBox.ActionIndex = 0;
            this.cycleComboBox.BackColor = System.Drawing.Color.Transparent;
            this.cycleComboBox.DataSource = null;
            this.cycleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cycleComboBox.ForeColor = System.Drawing.Color.Black;
            this.cycleComboBox.IsSave = true;
            this.cycleComboBox.Items.AddRange(new object[] {
            "1分",
            "5分",
            "15分",
            "30分",
            "60分",
            "120分",
            "日线",
            "周线",
            "月线"});
            this.cycleComboBox.Location = new System.Drawing.Point(96, 15);
            this.cycleComboBox.Name = "cycleComboBox";
            this.cycleComboBox.QueryField = "CycleType";
            this.cycleComboBox.Size = new System.Drawing.Size(60, 22);
            this.cycleComboBox.StyleColor = System.Drawing.Color.White;
            this.cycleComboBox.SystemID = 0;
            this.cycleComboBox.TabIndex = 3;
            // 
            // lineTabPage
            // 
            this.lineTabPage.Controls.Add(this.lineLabel);
            this.lineTabPage.Controls.Add(this.line1Label);
            this.lineTabPage.Controls.Add(this.lineColorComboBox);
            this.lineTabPage.Location = new System.Drawing.Point(4, 22);
            this.lineTabPage.Name = "lineTabPage";
            this.lineTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.lineTabPage.Size = new System.Drawing.Size(219, 100);
            this.lineTabPage.TabIndex = 1;
            this.lineTabPage.Text = "线型设置";
            this.lineTabPage.UseVisualStyleBackColor = true;
            // 
            // lineLabel
            // 
            this.lineLabel.AutoSize = true;
            this.lineLabel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lineLabel.Location = new System.Drawing.Point(6, 17);
            this.lineLabel.Name = "lineLabel";
            this.lineLabel.Size = new System.Drawing.Size(53, 19);
            this.lineLabel.TabIndex = 12;
            this.lineLabel.Text = "指标线1";
            this.lineLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // line1Label
            // 
            this.line1Label.AutoSize = true;
            this.line1Label.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.line1Label.Location = new System.Drawing.Point(9, 17);
            this.line1Label.Name = "line1Label";
            this.line1Label.Size = new System.Drawing.Size(53, 19);
            this.line1Label.TabIndex = 11;
            this.line1Label.Text = "指标线1";
            this.line1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lineColorComboBox
            // 
            this.lineColorComboBox.BackColor = System.Drawing.Color.Transparent;
            this.lineColorComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lineColorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lineColorComboBox.ForeColor = System.Drawing.Color.White;
            this.lineColorComboBox.FormattingEnabled = true;
            this.lineColorComboBox.Location = new System.Drawing.Point(96, 15);
            this.lineColorComboBox.Name = "lineColorComboBox";
            this.lineColorComboBox.ShowColor = false;
            this.lineColorComboBox.Size = new System.Drawing.Size(75, 22);
            this.lineColorComboBox.Style = CalroVel.UI.Styles.Both;
            this.lineColorComboBox.StyleBackColor = System.Drawing.Color.White;
            this.lineColorComboBox.StyleColor = System.Drawing.Color.White;
            this.lineColorComboBox.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(137, 132);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(72, 28);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "取消";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(19, 132);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(72, 28);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(137, 165);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(72, 28);
            this.applyButton.TabIndex = 3;
            this.applyButton.Text = "应用";
            this.applyButton.UseVisualStyleBackColor = true;
            // 
            // defaultButton
            // 
            this.defaultButton.Location = new System.Drawing.Point(20, 165);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(72, 28);
            this.defaultButton.TabIndex = 4;
            this.defaultButton.Text = "还原默认";
            this.defaultButton.UseVisualStyleBackColor = true;
            // 
            // helpButton
            // 
            this.helpButton.Location = new System.Drawing.Point(78, 200);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(72, 28);
            this.helpButton.TabIndex = 0;
            this.helpButton.Text = "帮助";
            this.helpButton.UseVisualStyleBackColor = true;
            // 
            // CciIndicatorConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.defaultButton);
            this.Controls.Add(this.helpButton);
            this.Name = "CciIndicatorConfigControl";
            this.Size = new System.Drawing.Size(228, 232);
            this.tabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.generalTabPage.PerformLayout();
            this.lineTabPage.ResumeLayout(false);
            this.lineTabPage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private NTTabControl tabControl;
        private System.Windows.Forms.TabPage generalTabPage;
        private System.Windows.Forms.TabPage lineTabPage;
        private QCoboBoxControl cycleComboBox;
        private NTNumericUpDown periodNumericUpDown;
        private NTButton defaultButton;
        private NTButton applyButton;
        private NTButton okButton;
        private NTLabel lineLabel;
        private NTButton cancelButton;
        private NTButton helpButton;
        private System.Windows.Forms.ColorDialog colorDialog;
        private NTColorComboBox lineColorComboBox;
        private NTLabel periodLabel;
        private NTLabel line1Label;
        /// <summary>
        /// Disposed in Dispose together with the designer components.
        /// </summary>
        private IContainer components;
    }
}
