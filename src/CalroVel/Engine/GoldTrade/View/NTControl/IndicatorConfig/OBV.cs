/*
 * Provides a settings panel for a chart indicator that edits a coefficient and two line colours,
 * all stored in iManager.IndicatorParams under the indicator name. Construction first fills the
 * controls with defaults, then FormDefault loads the saved values for the chosen cycle. OK checks
 * the colours, and FormOk writes the values back and raises RefreshIndicatorConfig. The
 * coefficient goes into slot 1 of the per-cycle parameter array and slot 0 is left as saved, while
 * colours are keyed by name and line index only.
 */
using System;
using System.Windows.Forms;
using CalroVel.UI;
using CalroVel.UI.SmartControl;
using PublicLib;
using PublicLib.Struct;
using System.Drawing;
using System.ComponentModel;
using CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl;
using CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class OBV : UserControl
    {
        public delegate void ConfigRefresh();

        /// <summary>
        /// Subscribers are called at the end of FormOk, after the new values are stored, whether
        /// the save came from OK or from Default.
        /// </summary>
        public event ConfigRefresh RefreshIndicatorConfig
        {
            add { _refreshConfig += value; }
            remove { _refreshConfig -= value; }
        }

        NTTabControl tabControl;
        TabPage tabPageK_Line;
        TabPage tabPageMACD;
        IContainer components;

        string _oldIndiName;
        /// <summary>
        /// Coefficient last loaded or saved; FormOk moves its previous value into _oldParam2.
        /// </summary>
        decimal _oldParam1;
        decimal _oldParam2;
        ConfigRefresh _refreshConfig;

        QCoboBoxControl cboCycleType;
        NTNumericUpDown nudCoeffic;
        NTButton btnReduce;
        NTButton btnPlus;
        NTButton btnOk;
        NTLabel ntLabelCoeffic;
        NTLabel ntLabel3;
        NTButton btnCancel;
        NTButton btnDefault;
        ColorDialog colorDialog;
        NTColorComboBox ccbColorL;
        NTColorComboBox ccbColorH;
        NTLabel ntLabel4;

        #region 构造函数

        public OBV()
        {
            InitializeComponent();

            InitForm();
        }

        public OBV(string _indiname, CycleType _cycletype)
        {
            InitializeComponent();
            InitForm();
            // The panel edits the named indicator for the given cycle.
            _oldIndiName = _indiname;
            cboCycleType.CycleType = _cycletype;
            // InitForm has already loaded values under the name "OBV", so this call reloads them
            // for the given name and cycle.
            FormDefault();
        }

        #endregion

        #region Private Methods

        private string IndicatorName
        {
            // A null name, as the parameterless constructor leaves it, falls back to "OBV".
            get { return _oldIndiName ?? "OBV"; }
        }

        /// <summary>
        /// 系数：周期保存过的第二个参数（第一个是 OBV 的均线周期），没有时为 1
        /// </summary>
        private void SetPara1(CycleType cycle)
        {
            float[] args = iManager.IndicatorParams.Get(IndicatorName, cycle);
            // Slot 1 holds the coefficient, and a missing slot or a value under 1 gives 1,
            // matching the spin box minimum. For example, {12} gives 1 and {12, 3} gives 3.
            _oldParam1 = args.Length > 1 && args[1] >= 1 ? (decimal)args[1] : 1;
            nudCoeffic.Value = _oldParam1;
        }

        /// <summary>
        /// 增仓线、减仓线的颜色
        /// </summary>
        private void SetPara2(CycleType cycle)
        {
            // Colours are looked up by name and line index, not by cycle, so every cycle shares
            // them; red and lime apply when none is saved.
            ccbColorH.SelectedColor = iManager.IndicatorParams.GetColor(IndicatorName, 0, Color.Red);
            ccbColorL.SelectedColor = iManager.IndicatorParams.GetColor(IndicatorName, 1, Color.Lime);
        }

        /// <summary>
        /// 显示选中周期保存的参数
        /// </summary>
        private void FormDefault()
        {
            SetPara1(cboCycleType.CycleType);
            SetPara2(cboCycleType.CycleType);
        }

        /// <summary>
        /// 保存系数和颜色，并通知刷新
        /// </summary>
        private void FormOk()
        {
            float[] args = iManager.IndicatorParams.Get(IndicatorName, cboCycleType.CycleType);
            // Padding keeps slot 0 as saved, and new slots are 0, so an empty array becomes {0,
            // coefficient}.
            if (args.Length < 2)
                Array.Resize(ref args, 2);
            _oldParam2 = _oldParam1;
            _oldParam1 = nudCoeffic.Value;
            args[1] = (float)_oldParam1;
            iManager.IndicatorParams.Set(IndicatorName, cboCycleType.CycleType, args);
            iManager.IndicatorParams.SetColor(IndicatorName, 0, ccbColorH.SelectedColor);
            iManager.IndicatorParams.SetColor(IndicatorName, 1, ccbColorL.SelectedColor);
            if (_refreshConfig != null)
                _refreshConfig();
        }

        private void InitForm()
        {
            SetControl();
            StyleUtility.LoadStyles(this);
            StyleUtility.SetThemeChangeNotification(this);
            FormDefault();
        }

        /// <summary>
        /// 控件的默认值：系数 1，增仓线红、减仓线绿
        /// </summary>
        private void SetControl()
        {
            foreach (NTColorComboBox combo in new[] { ccbColorH, ccbColorL })
            {
                // Items are added only once, because SetControl runs again when Default is
                // clicked; the last entry opens the colour dialog.
                if (combo.Items.Count == 0)
                    combo.Items.AddRange(new object[] { Color.Red, Color.Lime, Color.Yellow, Color.White, Color.Cyan, "自定义" });
            }
            nudCoeffic.Value = 1;
            ccbColorH.SelectedColor = Color.Red;
            ccbColorL.SelectedColor = Color.Lime;
        }

        /// <summary>
        /// 增仓线和减仓线不能同色
        /// </summary>
        private bool CheckParam()
        {
            // Compares ARGB values, so a custom colour equal to a listed one still counts as the
            // same colour.
            return ccbColorH.SelectedColor.ToArgb() != ccbColorL.SelectedColor.ToArgb();
        }

        void BtnDefaultClick(object sender, EventArgs e)
        {
            // Resets to coefficient 1 with red and lime, then saves at once without CheckParam,
            // since the two default colours already differ.
            SetControl();
            FormOk();
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            // Only hides the host; nothing is saved.
            this.Parent.Visible = false;
        }

        void BtnPlusClick(object sender, EventArgs e)
        {
            // The range check stops the buttons at the spin box limits of 1 and 100000.
            if (nudCoeffic.Value < nudCoeffic.Maximum)
            {
                nudCoeffic.Value += nudCoeffic.Increment;
            }
        }

        void BtnReduceClick(object sender, EventArgs e)
        {
            if (nudCoeffic.Value > nudCoeffic.Minimum)
            {
                nudCoeffic.Value -= nudCoeffic.Increment;
            }
        }

        void ccbColorH_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ccbColorH.Text == "自定义")
            {
                // A picked colour is inserted at the top and selected, so when this handler runs
                // again it sees a colour, not the custom entry. Cancel selects the first item
                // instead.
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    ccbColorH.Items.Insert(0, colorDialog.Color);
                    ccbColorH.SelectedIndex = 0;
                }
                else
                {
                    ccbColorH.SelectedIndex = 0;
                }
            }
        }

        void ccbColorL_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ccbColorL.Text == "自定义")
            {
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    ccbColorL.Items.Insert(0, colorDialog.Color);
                    ccbColorL.SelectedIndex = 0;
                }
                else
                {
                    ccbColorL.SelectedIndex = 0;
                }
            }
        }
        void btnOk_Click(object sender, EventArgs e)
        {
            // If both lines share a colour, nothing is saved and the form stays open.
            if (CheckParam())
            {
                FormOk();
                this.FindForm().Close();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The cycle combo is disabled, so the cycle set by the constructor can't be changed here;
        /// the spin box runs from 1 to 100000 in steps of 1.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBV));
            this.btnOk = new CalroVel.UI.NTButton();
            this.nudCoeffic = new CalroVel.UI.NTNumericUpDown();
            this.cboCycleType = new CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl.QCoboBoxControl();
            this.btnReduce = new CalroVel.UI.NTButton();
            this.btnPlus = new CalroVel.UI.NTButton();
            this.btnCancel = new CalroVel.UI.NTButton();
            this.btnDefault = new CalroVel.UI.NTButton();
            this.ccbColorL = new CalroVel.UI.NTColorComboBox();
            this.ccbColorH = new CalroVel.UI.NTColorComboBox();
            this.ntLabelCoeffic = new CalroVel.UI.NTLabel();
            this.ntLabel3 = new CalroVel.UI.NTLabel();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.ntLabel4 = new CalroVel.UI.NTLabel();
            this.tabControl = new CalroVel.UI.NTTabControl();
            this.tabPageK_Line = new System.Windows.Forms.TabPage();
            this.tabPageMACD = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.nudCoeffic)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.ButtonColor = ((System.Drawing.Color)(resources.GetObject("resource.ButtonColor")));
            this.btnOk.ButtonColorInt = 1;
            this.btnOk.CheckStatus = false;
            this.btnOk.Font = new System.Drawing.Font("宋体", 9F);
            this.btnOk.Location = new System.Drawing.Point(198, 212);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(55, 22);
            this.btnOk.State = CalroVel.UI.NTButton.ButtonState.Normal;
            this.btnOk.Style = CalroVel.UI.Styles.Style2;
            this.btnOk.TabIndex = 8;
            this.btnOk.TextColor = System.Drawing.Color.Black;
            this.btnOk.TextColorInt = 0;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // nudCoeffic
            // 
            this.nudCoeffic.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudCoeffic.Location = new System.Drawing.Point(134, 107);
            this.nudCoeffic.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudCoeffic.MaximumStringLength = 10;
            this.nudCoeffic.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudCoeffic.Name = "nudCoeffic";
            this.nudCoeffic.Size = new System.Drawing.Size(55, 21);
            this.nudCoeffic.TabIndex = 40;
            this.nudCoeffic.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cboCycleType
            // 
            this.cboCycleType.DataSource = null;
            this.cboCycleType.DisplayMember = "";
            this.cboCycleType.Enabled = false;
            this.cboCycleType.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cboCycleType.Location = new System.Drawing.Point(134, 39);
            this.cboCycleType.Name = "cboCycleType";
            this.cboCycleType.RefreshWhenSlipping = false;
            this.cboCycleType.Size = new System.Drawing.Size(85, 21);
            this.cboCycleType.TabIndex = 41;
            this.cboCycleType.ValueMember = null;
            // 
            // btnReduce
            // 
            this.btnReduce.ButtonColor = ((System.Drawing.Color)(resources.GetObject("resource.ButtonColor1")));
            this.btnReduce.ButtonColorInt = 1;
            this.btnReduce.CheckStatus = false;
            this.btnReduce.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReduce.Location = new System.Drawing.Point(118, 107);
            this.btnReduce.Name = "btnReduce";
            this.btnReduce.Size = new System.Drawing.Size(17, 20);
            this.btnReduce.State = CalroVel.UI.NTButton.ButtonState.Normal;
            this.btnReduce.Style = CalroVel.UI.Styles.Style2;
            this.btnReduce.TabIndex = 163;
            this.btnReduce.Text = "-";
            this.btnReduce.TextColor = System.Drawing.Color.Black;
            this.btnReduce.TextColorInt = 0;
            this.btnReduce.Click += new System.EventHandler(this.BtnReduceClick);
            // 
            // btnPlus
            // 
            this.btnPlus.ButtonColor = ((System.Drawing.Color)(resources.GetObject("resource.ButtonColor2")));
            this.btnPlus.ButtonColorInt = 1;
            this.btnPlus.CheckStatus = false;
            this.btnPlus.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPlus.Location = new System.Drawing.Point(189, 107);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new System.Drawing.Size(17, 20);
            this.btnPlus.State = CalroVel.UI.NTButton.ButtonState.Normal;
            this.btnPlus.Style = CalroVel.UI.Styles.Style2;
            this.btnPlus.TabIndex = 164;
            this.btnPlus.Text = "+";
            this.btnPlus.TextColor = System.Drawing.Color.Black;
            this.btnPlus.TextColorInt = 0;
            this.btnPlus.Click += new System.EventHandler(this.BtnPlusClick);
            // 
            // btnCancel
            // 
            this.btnCancel.ButtonColor = ((System.Drawing.Color)(resources.GetObject("resource.ButtonColor3")));
            this.btnCancel.ButtonColorInt = 1;
            this.btnCancel.CheckStatus = false;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 9F);
            this.btnCancel.Location = new System.Drawing.Point(136, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(55, 22);
            this.btnCancel.State = CalroVel.UI.NTButton.ButtonState.Normal;
            this.btnCancel.Style = CalroVel.UI.Styles.Style2;
            this.btnCancel.TabIndex = 9;
            this.btnCancel.TextColor = System.Drawing.Color.Black;
            this.btnCancel.TextColorInt = 0;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDefault
            // 
            this.btnDefault.ButtonColor = ((System.Drawing.Color)(resources.GetObject("resource.ButtonColor4")));
            this.btnDefault.ButtonColorInt = 1;
            this.btnDefault.CheckStatus = false;
            this.btnDefault.Font = new System.Drawing.Font("宋体", 9F);
            this.btnDefault.Location = new System.Drawing.Point(73, 212);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(55, 22);
            this.btnDefault.State = CalroVel.UI.NTButton.ButtonState.Normal;
            this.btnDefault.Style = CalroVel.UI.Styles.Style2;
            this.btnDefault.TabIndex = 5;
            this.btnDefault.TextColor = System.Drawing.Color.Black;
            this.btnDefault.TextColorInt = 0;
            this.btnDefault.Click += new System.EventHandler(this.BtnDefaultClick);
            // 
            // ccbColorL
            // 
            this.ccbColorL.DisplayMember = "Color";
            this.ccbColorL.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ccbColorL.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.ccbColorL.FormattingEnabled = true;
            this.ccbColorL.IndicatorControl = null;
            this.ccbColorL.Location = new System.Drawing.Point(134, 180);
            this.ccbColorL.Name = "ccbColorL";
            this.ccbColorL.Size = new System.Drawing.Size(106, 23);
            this.ccbColorL.Style = CalroVel.UI.Styles.OBV;
            this.ccbColorL.TabIndex = 166;
            this.ccbColorL.ValueMember = "Color";
            this.ccbColorL.SelectedIndexChanged += new System.EventHandler(this.ccbColorL_SelectedIndexChanged);
            // 
            // ccbColorH
            // 
            this.ccbColorH.DisplayMember = "Color";
            this.ccbColorH.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ccbColorH.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.ccbColorH.FormattingEnabled = true;
            this.ccbColorH.IndicatorControl = null;
            this.ccbColorH.Location = new System.Drawing.Point(134, 139);
            this.ccbColorH.Name = "ccbColorH";
            this.ccbColorH.Size = new System.Drawing.Size(106, 23);
            this.ccbColorH.Style = CalroVel.UI.Styles.OBV;
            this.ccbColorH.TabIndex = 167;
            this.ccbColorH.ValueMember = "Color";
            this.ccbColorH.SelectedIndexChanged += new System.EventHandler(this.ccbColorH_SelectedIndexChanged);
            // 
            // ntLabelCoeffic
            // 
            this.ntLabelCoeffic.AutoSize = true;
            this.ntLabelCoeffic.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.ntLabelCoeffic.Location = new System.Drawing.Point(72, 107);
            this.ntLabelCoeffic.Name = "ntLabelCoeffic";
            this.ntLabelCoeffic.Size = new System.Drawing.Size(26, 17);
            this.ntLabelCoeffic.TabIndex = 152;
            this.ntLabelCoeffic.Text = "系数";
            // 
            // ntLabel3
            // 
            this.ntLabel3.AutoSize = true;
            this.ntLabel3.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.ntLabel3.Location = new System.Drawing.Point(48, 142);
            this.ntLabel3.Name = "ntLabel3";
            this.ntLabel3.Size = new System.Drawing.Size(49, 17);
            this.ntLabel3.TabIndex = 153;
            this.ntLabel3.Text = "增仓线";
            // 
            // colorDialog
            // 
            this.colorDialog.Color = System.Drawing.Color.Black;
            this.colorDialog.FullOpen = true;
            // 
            // ntLabel4
            // 
            this.ntLabel4.AutoSize = true;
            this.ntLabel4.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.ntLabel4.Location = new System.Drawing.Point(24, 183);
            this.ntLabel4.Name = "ntLabel4";
            this.ntLabel4.Size = new System.Drawing.Size(49, 17);
            this.ntLabel4.TabIndex = 154;
            this.ntLabel4.Text = "减仓线";
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Top;
            this.tabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.tabControl.ItemSize = new System.Drawing.Size(108, 23);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.ShowToolTips = true;
            this.tabControl.Size = new System.Drawing.Size(260, 247);
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 168;
            // 
            // tabPageK_Line
            // 
            this.tabPageK_Line.BackColor = System.Drawing.Color.White;
            this.tabPageK_Line.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.tabPageK_Line.Location = new System.Drawing.Point(4, 27);
            this.tabPageK_Line.Name = "tabPageK_Line";
            this.tabPageK_Line.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageK_Line.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabPageK_Line.Size = new System.Drawing.Size(252, 216);
            this.tabPageK_Line.TabIndex = 0;
            this.tabPageK_Line.Text = "ntLabel1";
            // 
            // tabPageMACD
            // 
            this.tabPageMACD.BackColor = System.Drawing.Color.White;
            this.tabPageMACD.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.tabPageMACD.Location = new System.Drawing.Point(4, 27);
            this.tabPageMACD.Name = "tabPageMACD";
            this.tabPageMACD.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMACD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabPageMACD.Size = new System.Drawing.Size(252, 216);
            this.tabPageMACD.TabIndex = 1;
            this.tabPageMACD.Text = "ntLabel2";
            // 
            // OBV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.ccbColorH);
            this.Controls.Add(this.ccbColorL);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.btnPlus);
            this.Controls.Add(this.btnReduce);
            this.Controls.Add(this.ntLabelCoeffic);
            this.Controls.Add(this.ntLabel3);
            this.Controls.Add(this.nudCoeffic);
            this.Controls.Add(this.cboCycleType);
            this.Controls.Add(this.ntLabel4);
            this.Name = "OBV";
            this.Size = new System.Drawing.Size(260, 247);
            ((System.ComponentModel.ISupportInitialize)(this.nudCoeffic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
