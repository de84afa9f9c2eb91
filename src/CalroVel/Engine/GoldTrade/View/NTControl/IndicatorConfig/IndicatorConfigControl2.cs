/*
 * Edits the WR indicator's two stored values and its high and low line colours, loading and saving
 * them through ConfigManager. The constructor that takes a name and cycle calls Query, which reads
 * the stored values for that cycle, fills the number boxes and colour combos, and then sets the
 * combos to owner-drawn drop-down lists. The save and confirm buttons check the input with
 * CheckData, store it with SaveData and then raise RefreshIndicatorConfig so listeners can redraw.
 * Confirm and cancel also close the hosting form. The cycle written on save comes from the parent
 * form's caption, so the control must sit on a form that carries one of the expected captions.
 */
using CalroVel.Engine.GoldTrade.Common;
using PublicLib.Struct;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class IndicatorConfigControl2 : UserControl
    {
        /// <summary>
        /// Key passed to ConfigManager to read and write this indicator's values; it stays empty
        /// when the parameterless constructor is used.
        /// </summary>
        private string _indiName = "";
        private decimal _indi_WR1 = 0;
        private decimal _indi_WR2 = 0;
        /// <summary>
        /// Passed to SetIndicatorValue as the third and fourth values; nothing in this class
        /// changes them from 0.
        /// </summary>
        private decimal _indi_HighLevel = 0;
        private decimal _indi_LowLevel = 0;
        public delegate void ConfigRefresh();
        /// <summary>
        /// Raised after a successful save; on the confirm path it runs before the hosting form
        /// closes.
        /// </summary>
        public event ConfigRefresh RefreshIndicatorConfig;
        private IContainer components;
        private CalroVel.UI.NTTabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl.QCoboBoxControl cboCycleType;
        private CalroVel.UI.NTNumericUpDown ntnumInd1;
        private CalroVel.UI.NTButton ntbtnDefault;
        private CalroVel.UI.NTButton ntbtnCancel;
        private CalroVel.UI.NTNumericUpDown ntnumSLevel;
        private CalroVel.UI.NTButton ntbtnSAdd;
        private CalroVel.UI.NTLabel ntlBlank2;
        private CalroVel.UI.NTLabel ntlBlank3;
        private CalroVel.UI.NTButton ntbtnOK;
        private CalroVel.UI.NTButton ntbtnInd1Save;
        private ColorDialog colorDialog1;
        private CalroVel.UI.NTColorComboBox ntcbLow;
        private CalroVel.UI.NTColorComboBox ntcbHigh;
        private CalroVel.UI.NTLabel ntlLow;
        private CalroVel.UI.NTLabel ntlHigh;
        /// <summary>
        /// Applies the transparent, double-buffered paint styles but loads no configuration.
        /// </summary>
        public IndicatorConfigControl2()
        {
            this.InitializeComponent();
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.BackColor = Color.Transparent;
            base.UpdateStyles();
        }

        public IndicatorConfigControl2(string _indiname, CycleType _cycletype)
        {
            this.InitializeComponent();
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.BackColor = Color.Transparent;
            base.UpdateStyles();
            this._indiName = _indiname;
            // Must follow InitializeComponent, because Query writes into the child controls that
            // it creates.
            this.Query(_cycletype);
        }

        /// <summary>
        /// Reloads values and colours for the chosen cycle, so edits that have not been saved are
        /// replaced.
        /// </summary>
        private void cboCycleType_SelectedIndexChanged(CycleType cycleType)
        {
            this.Query(cycleType);
        }

        /// <summary>
        /// cbQuery fills the controls before InitShow sets the combo styles.
        /// </summary>
        private void Query(CycleType cycleType)
        {
            this.cbQuery(cycleType);
            this.InitShow();
        }

        /// <summary>
        /// 读出周期的参数，周期框显示该周期
        /// </summary>
        private void cbQuery(CycleType cycleType)
        {
            // Only the first two entries are read, so the returned array must hold at least two
            // values.
            decimal[] values = ConfigManager.GetIndicatorValue(this._indiName, cycleType);
            this._indi_WR1 = values[0];
            this._indi_WR2 = values[1];
            this.cboCycleType.CycleType = cycleType;
            this.InitData();
        }

        private void InitData()
        {
            // ntnumInd1 is limited to 2..100 before the stored value is assigned; ntnumSLevel
            // keeps its designer bounds.
            this.ntnumInd1.Minimum = 2;
            this.ntnumInd1.Maximum = 100;
            this.ntlHigh.Text = "高位线";
            this.ntlLow.Text = "低位线";
            this.ntnumInd1.Value = this._indi_WR1;
            this.ntnumSLevel.Value = this._indi_WR2;
            // A stored colour wins; when the lookup returns null, the default colour for the WR
            // high line is used instead.
            this.ntcbHigh.SelectedColor = (ConfigManager.GetChartIndicatorLineColor(ConfIndicatorParams.WR.ToString(), ConfIndicatorLineName.WR_HighLevel.ToString(), true) ?? ConfigManager.GetDefaultColor(ConfIndicatorColor.Indi_WR_HighLevel));
            this.ntcbLow.SelectedColor = (ConfigManager.GetChartIndicatorLineColor(ConfIndicatorParams.WR.ToString(), ConfIndicatorLineName.WR_LowLevel.ToString(), true) ?? ConfigManager.GetDefaultColor(ConfIndicatorColor.Indi_WR_LowLevel));
        }

        private void InitShow()
        {
            this.ntcbHigh.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ntcbHigh.DrawMode = DrawMode.OwnerDrawFixed;
            this.ntcbLow.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ntcbLow.DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// Saves without closing the form; when CheckData fails, nothing is saved and no event is
        /// raised.
        /// </summary>
        private void ntbtnInd1Save_Click(object sender, EventArgs e)
        {
            if (this.CheckData())
            {
                this.SaveData();
                if (this.RefreshIndicatorConfig != null)
                {
                    this.RefreshIndicatorConfig();
                }
            }
        }

        private void ntbtnSAdd_Click(object sender, EventArgs e)
        {
            // Takes the dialog's colour after it closes and applies it to the low-line combo only.
            this.colorDialog1.ShowDialog();
            this.ntcbLow.SelectedColor = this.colorDialog1.Color;
        }

        private void ntbtnOK_Click(object sender, EventArgs e)
        {
            if (this.CheckData())
            {
                this.SaveData();
                if (this.RefreshIndicatorConfig != null)
                {
                    this.RefreshIndicatorConfig();
                }
                // Closes the hosting form only after the refresh listeners have run.
                base.ParentForm.Close();
            }
        }

        private void ntbtnCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving, so any values still in the boxes are dropped.
            base.ParentForm.Close();
        }

        private void ntbtnDefault_Click(object sender, EventArgs e)
        {
            // Only resets the boxes and combos; nothing is stored until a save button is used.
            this.ntnumInd1.Value = 14;
            this.ntnumSLevel.Value = 14;
            this.ntcbHigh.SelectedColor = ConfigManager.GetDefaultColor(ConfIndicatorColor.Indi_WR_HighLevel);
            this.ntcbLow.SelectedColor = ConfigManager.GetDefaultColor(ConfIndicatorColor.Indi_WR_LowLevel);
        }

        /// <summary>
        /// WR 的周期至少为 2，位置线大于 0
        /// </summary>
        private bool CheckData()
        {
            // For example, a period of 14 with a level of 14 passes, while a level of 0 returns
            // false and the save is skipped.
            return this.ntnumInd1.Value >= 2 && this.ntnumSLevel.Value > 0;
        }

        private void SaveData()
        {
            // Colours are written first as ARGB integers, so they are stored even when the caption
            // below matches no cycle and the values are not written.
            ConfigManager.SetChartIndicatorLineColor(ConfIndicatorParams.WR.ToString(), ConfIndicatorLineName.WR_HighLevel.ToString(), this.ntcbHigh.SelectedColor.ToArgb(), true);
            ConfigManager.SetChartIndicatorLineColor(ConfIndicatorParams.WR.ToString(), ConfIndicatorLineName.WR_LowLevel.ToString(), this.ntcbLow.SelectedColor.ToArgb(), true);
            this._indi_WR1 = this.ntnumInd1.Value;
            this._indi_WR2 = this.ntnumSLevel.Value;
            // The cycle comes from the parent form's caption, not from cboCycleType; for example,
            // a caption ending in (周线) writes the Week entry.
            switch (base.ParentForm.Text)
            {
                case "配码设置(日线)":
                    ConfigManager.SetIndicatorValue(this._indiName, CycleType.Day, this._indi_WR1, this._indi_WR2, this._indi_HighLevel, this._indi_LowLevel);
                    break;
                case "配码设置(周线)":
                    ConfigManager.SetIndicatorValue(this._indiName, CycleType.Week, this._indi_WR1, this._indi_WR2, this._indi_HighLevel, this._indi_LowLevel);
                    break;
                case "配码设置(月线)":
                    ConfigManager.SetIndicatorValue(this._indiName, CycleType.Month, this._indi_WR1, this._indi_WR2, this._indi_HighLevel, this._indi_LowLevel);
                    break;
                case "配码设置(分时)":
                    ConfigManager.SetIndicatorValue(this._indiName, CycleType.FenShi, this._indi_WR1, this._indi_WR2, this._indi_HighLevel, this._indi_LowLevel);
                    break;
                // Minute captions fall through to a nested switch; any caption matched by neither
                // switch writes no values.
                default:
                    switch (base.ParentForm.Text)
                    {
                        case "配码设置(1分)":
                            ConfigManager.SetIndicatorValue(this._indiName, CycleType.M1, this._indi_WR1, this._indi_WR2, this._indi_HighLevel, this._indi_LowLevel);
                            break;
                        case "配码设置(5分)":
                            ConfigManager.SetIndicatorValue(this._indiName, CycleType.M5, this._indi_WR1, this._indi_WR2, this._indi_HighLevel, this._indi_LowLevel);
                            break;
                        case "配码设置(15分)":
                            ConfigManager.SetIndicatorValue(this._indiName, CycleType.M15, this._indi_WR1, this._indi_WR2, this._indi_HighLevel, this._indi_LowLevel);
                            break;
                        case "配码设置(30分)":
                            ConfigManager.SetIndicatorValue(this._indiName, CycleType.M30, this._indi_WR1, this._indi_WR2, this._indi_HighLevel, this._indi_LowLevel);
                            break;
                    }
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the components container only on explicit disposal, then lets the base
            // class dispose the child controls.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The settings tab holds the period box, the colour rows and the buttons, and the cycle
        /// tab holds cboCycleType. ntnumSLevel, ntbtnSAdd and ntbtnOK are created hidden. Both
        /// number boxes start at 100 until InitData assigns the stored values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tabControl1 = new CalroVel.UI.NTTabControl();
            this.tabPage1 = new TabPage();
            this.ntcbLow = new CalroVel.UI.NTColorComboBox();
            this.ntcbHigh = new CalroVel.UI.NTColorComboBox();
            this.ntlLow = new CalroVel.UI.NTLabel();
            this.ntlHigh = new CalroVel.UI.NTLabel();
            this.ntlBlank3 = new CalroVel.UI.NTLabel();
            this.ntlBlank2 = new CalroVel.UI.NTLabel();
            this.ntbtnSAdd = new CalroVel.UI.NTButton();
            this.ntnumSLevel = new CalroVel.UI.NTNumericUpDown();
            this.ntbtnInd1Save = new CalroVel.UI.NTButton();
            this.ntbtnCancel = new CalroVel.UI.NTButton();
            this.ntbtnDefault = new CalroVel.UI.NTButton();
            this.ntnumInd1 = new CalroVel.UI.NTNumericUpDown();
            this.tabPage2 = new TabPage();
            this.cboCycleType = new CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl.QCoboBoxControl();
            this.ntbtnOK = new CalroVel.UI.NTButton();
            this.colorDialog1 = new ColorDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)this.ntnumSLevel).BeginInit();
            ((ISupportInitialize)this.ntnumInd1).BeginInit();
            this.tabPage2.SuspendLayout();
            base.SuspendLayout();
            this.tabControl1.Alignment = TabAlignment.Bottom;
            this.tabControl1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.tabControl1.BackColor = Color.Transparent;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.ItemSize = new Size(56, 24);
            this.tabControl1.Location = new Point(0, 28);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new Point(5, 5);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(288, 244);
            this.tabControl1.SizeMode = TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 2;
            this.tabPage1.BackColor = Color.Transparent;
            this.tabPage1.Controls.Add(this.ntcbLow);
            this.tabPage1.Controls.Add(this.ntcbHigh);
            this.tabPage1.Controls.Add(this.ntlLow);
            this.tabPage1.Controls.Add(this.ntlHigh);
            this.tabPage1.Controls.Add(this.ntlBlank3);
            this.tabPage1.Controls.Add(this.ntlBlank2);
            this.tabPage1.Controls.Add(this.ntbtnSAdd);
            this.tabPage1.Controls.Add(this.ntnumSLevel);
            this.tabPage1.Controls.Add(this.ntbtnInd1Save);
            this.tabPage1.Controls.Add(this.ntbtnCancel);
            this.tabPage1.Controls.Add(this.ntbtnDefault);
            this.tabPage1.Controls.Add(this.ntnumInd1);
            this.tabPage1.ForeColor = Color.FromArgb(128, 128, 255);
            this.tabPage1.Location = new Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(280, 212);
            this.tabPage1.TabIndex = 0;
            this.ntcbLow.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.ntcbLow.EditorStyle = CalroVel.UI.Styles.Flat;
            this.ntcbLow.Font = new Font("微软雅黑", 9f);
            this.ntcbLow.FormattingEnabled = true;
            this.ntcbLow.ItemHeight = 21;
            this.ntcbLow.Location = new Point(72, 160);
            this.ntcbLow.Name = "ntcbLow";
            this.ntcbLow.SelectedColor = Color.FromArgb(0, 0, 0);
            this.ntcbLow.Size = new Size(98, 21);
            this.ntcbLow.TabIndex = 23;
            this.ntcbLow.ThemeStyle = CalroVel.UI.ColorStyle.Blue;
            this.ntcbHigh.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.ntcbHigh.EditorStyle = CalroVel.UI.Styles.Flat;
            this.ntcbHigh.Font = new Font("微软雅黑", 9f);
            this.ntcbHigh.FormattingEnabled = true;
            this.ntcbHigh.ItemHeight = 21;
            this.ntcbHigh.Location = new Point(72, 96);
            this.ntcbHigh.Name = "ntcbHigh";
            this.ntcbHigh.SelectedColor = Color.FromArgb(0, 0, 0);
            this.ntcbHigh.Size = new Size(98, 21);
            this.ntcbHigh.TabIndex = 22;
            this.ntcbHigh.ThemeStyle = CalroVel.UI.ColorStyle.Blue;
            this.ntlLow.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.ntlLow.BackColor = Color.Transparent;
            this.ntlLow.Font = new Font("微软雅黑", 9f);
            this.ntlLow.ForeColor = Color.FromArgb(128, 128, 255);
            this.ntlLow.Location = new Point(24, 163);
            this.ntlLow.Name = "ntlLow";
            this.ntlLow.Size = new Size(43, 13);
            this.ntlLow.TabIndex = 20;
            this.ntlLow.Text = "低位线:";
            this.ntlLow.TextAlign = ContentAlignment.MiddleRight;
            this.ntlHigh.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.ntlHigh.BackColor = Color.Transparent;
            this.ntlHigh.Font = new Font("微软雅黑", 9f);
            this.ntlHigh.ForeColor = Color.FromArgb(128, 128, 255);
            this.ntlHigh.Location = new Point(24, 99);
            this.ntlHigh.Name = "ntlHigh";
            this.ntlHigh.Size = new Size(43, 13);
            this.ntlHigh.TabIndex = 17;
            this.ntlHigh.Text = "高位线:";
            this.ntlHigh.TextAlign = ContentAlignment.MiddleRight;
            this.ntlBlank3.Font = new Font("微软雅黑", 9f);
            this.ntlBlank3.ForeColor = Color.FromArgb(128, 128, 255);
            this.ntlBlank3.Location = new Point(20, 128);
            this.ntlBlank3.Name = "ntlBlank3";
            this.ntlBlank3.Size = new Size(250, 13);
            this.ntlBlank3.TabIndex = 19;
            this.ntlBlank3.Text = "——————————————————";
            this.ntlBlank3.TextAlign = ContentAlignment.MiddleCenter;
            this.ntlBlank2.Font = new Font("微软雅黑", 9f);
            this.ntlBlank2.ForeColor = Color.FromArgb(128, 128, 255);
            this.ntlBlank2.Location = new Point(0, 40);
            this.ntlBlank2.Name = "ntlBlank2";
            this.ntlBlank2.Size = new Size(272, 13);
            this.ntlBlank2.TabIndex = 18;
            this.ntlBlank2.Text = "————————————————————————";
            this.ntlBlank2.TextAlign = ContentAlignment.MiddleCenter;
            this.ntbtnSAdd.Location = new Point(186, 183);
            this.ntbtnSAdd.Name = "ntbtnSAdd";
            this.ntbtnSAdd.Size = new Size(75, 23);
            this.ntbtnSAdd.TabIndex = 16;
            this.ntbtnSAdd.Text = "添加";
            this.ntbtnSAdd.Visible = false;
            this.ntbtnSAdd.Click += new EventHandler(this.ntbtnSAdd_Click);
            this.ntnumSLevel.Location = new Point(72, 183);
            this.ntnumSLevel.Name = "ntnumSLevel";
            this.ntnumSLevel.ReadOnly = true;
            this.ntnumSLevel.Size = new Size(62, 21);
            this.ntnumSLevel.TabIndex = 15;
            this.ntnumSLevel.Text = "14";
            this.ntnumSLevel.Value = new decimal(new int[]
            {
                100,
                0,
                0,
                0
            });
            this.ntnumSLevel.Visible = false;
            this.ntbtnInd1Save.Location = new Point(174, 17);
            this.ntbtnInd1Save.Name = "ntbtnInd1Save";
            this.ntbtnInd1Save.Size = new Size(75, 23);
            this.ntbtnInd1Save.TabIndex = 14;
            this.ntbtnInd1Save.Text = "确认修改";
            this.ntbtnInd1Save.Click += new EventHandler(this.ntbtnInd1Save_Click);
            this.ntbtnCancel.Location = new Point(174, 48);
            this.ntbtnCancel.Name = "ntbtnCancel";
            this.ntbtnCancel.Size = new Size(75, 23);
            this.ntbtnCancel.TabIndex = 13;
            this.ntbtnCancel.Text = "取消当前操作";
            this.ntbtnCancel.Click += new EventHandler(this.ntbtnCancel_Click);
            this.ntbtnDefault.Location = new Point(12, 48);
            this.ntbtnDefault.Name = "ntbtnDefault";
            this.ntbtnDefault.Size = new Size(75, 23);
            this.ntbtnDefault.TabIndex = 12;
            this.ntbtnDefault.Text = "默认配色";
            this.ntbtnDefault.Click += new EventHandler(this.ntbtnDefault_Click);
            this.ntnumInd1.Location = new Point(72, 16);
            this.ntnumInd1.Name = "ntnumInd1";
            this.ntnumInd1.ReadOnly = true;
            this.ntnumInd1.Size = new Size(62, 21);
            this.ntnumInd1.TabIndex = 2;
            this.ntnumInd1.Text = "14";
            this.ntnumInd1.Value = new decimal(new int[]
            {
                100,
                0,
                0,
                0
            });
            this.tabPage2.BackColor = Color.Transparent;
            this.tabPage2.Controls.Add(this.cboCycleType);
            this.tabPage2.ForeColor = Color.FromArgb(128, 128, 255);
            this.tabPage2.Location = new Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(272, 213);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "周期";
            this.cboCycleType.Location = new Point(32, 40);
            this.cboCycleType.Name = "cboCycleType";
            this.cboCycleType.Size = new Size(196, 40);
            this.cboCycleType.TabIndex = 0;
            this.ntbtnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.ntbtnOK.Location = new Point(0, 0);
            this.ntbtnOK.Name = "ntbtnOK";
            this.ntbtnOK.Size = new Size(95, 23);
            this.ntbtnOK.TabIndex = 9;
            this.ntbtnOK.Text = "确定";
            this.ntbtnOK.Visible = false;
            this.ntbtnOK.Click += new EventHandler(this.ntbtnOK_Click);
            base.Controls.Add(this.ntbtnOK);
            base.Controls.Add(this.tabControl1);
            base.Name = "WR";
            base.Size = new Size(288, 274);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((ISupportInitialize)this.ntnumSLevel).EndInit();
            ((ISupportInitialize)this.ntnumInd1).EndInit();
            this.tabPage2.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
