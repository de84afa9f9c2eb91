/*
 * Settings panel for a three-period indicator. A parameter tab edits period lengths for each chart
 * cycle, and a color tab picks three line colors; both are stored through iManager.IndicatorParams
 * under the indicator name. Construction builds the controls, then loads the stored periods for
 * the starting cycle and the stored colors. Switching the cycle reloads that cycle's periods. The
 * editors only edit: values reach storage when a confirm button copies them into the PLine fields
 * and saves, after which subscribers of RefreshIndicatorConfig are invoked.
 */
using CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl;
using CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl;
using CalroVel.UI;
using PublicLib.Struct;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
	public class BIAS : UserControl
	{
		public delegate void ConfigRefresh();
		/// <summary>
		/// Key for stored periods and colors; the two-argument constructor replaces it before
		/// anything is loaded.
		/// </summary>
		private string Indiname = "BIAS";
		/// <summary>
		/// Seven period fields, but only PLine1, PLine2 and PLine7 have editors; the other four are
		/// loaded and written back unchanged, so their stored slots survive a save.
		/// </summary>
		private decimal PLine1 = 6m;
		private decimal PLine2 = 12m;
		private decimal PLine3 = 24m;
		private decimal PLine4 = 72m;
		private decimal PLine5 = 144m;
		private decimal PLine6 = 250m;
		private decimal PLine7 = 250m;
		private ConfigRefresh CRefresh;
		private IContainer components;
		private NTTabControl nTTabControl1;
		private TabPage tabPageSpecialConfig_BIAS;
		private TabPage tabPageCommonConfig_BIAS;
		private QCoboBoxControl nTQCoboBoxControl_BIAS_CycleType;
		private NTNumericUpDown nTNumericUpDown_BIAS_PLine7;
		private NTButton nTButton_BIAS_ResetSpecialConfig;
		private NTButton nTButton_BIAS_OKSpecialConfig;
		private NTNumericUpDown nTNumericUpDown_BIAS_PLine2;
		private NTNumericUpDown nTNumericUpDown_BIAS_PLine1;
		private NTButton nTButton_BIAS_ResetCommonConfig;
		private NTLabel nTLabel1;
		private NTLabel nTLabel2;
		private NTLabel nTLabel3;
		private NTButton nTButton_BIAS_OKCommonConfig;
		private NTButton nTButton_BIAS_DefaultCommonConfig;
		private ColorDialog colorDialog1;
		private NTColorComboBox nTColorComboBox_BIAS_TrackLine2MarkColor;
		private NTColorComboBox nTColorComboBox_BIAS_TrackLine1MarkColor;
		private NTColorComboBox nTColorComboBox_BIAS_Column1MarkColor;
		private NTLabel nTLabel4;
		private NTLabel nTLabel5;
		private NTLabel nTLabel6;
		/// <summary>
		/// Accessors keep subscribers in CRefresh, which LoadIndicatorTechPar invokes after either
		/// confirm button saves.
		/// </summary>
		public event ConfigRefresh RefreshIndicatorConfig
		{
			add
			{
				this.CRefresh = (ConfigRefresh)System.Delegate.Combine(this.CRefresh, value);
			}
			remove
			{
				this.CRefresh = (ConfigRefresh)System.Delegate.Remove(this.CRefresh, value);
			}
		}
		public BIAS()
		{
			// InitializeComponent must run first because both init methods read and write the
			// controls it creates.
			this.InitializeComponent();
			this.InitConfigForm(CycleType.Day);
			this.InitColorForm();
		}
		public BIAS(string _indiname, CycleType _cycletype)
		{
			this.Indiname = _indiname;
			this.InitializeComponent();
			this.InitConfigForm(_cycletype);
			this.InitColorForm();
		}
		private void SetControlsStyle(CycleType ct)
		{
			this.nTQCoboBoxControl_BIAS_CycleType.CycleType = ct;
		}
		/// <summary>
		/// Sets the combo's cycle before loading because GetLocalConfigParam reads the cycle back
		/// from the combo. This method is also the combo's cycle-change handler, so switching cycle
		/// drops unsaved edits and shows that cycle's stored values.
		/// </summary>
		private void InitConfigForm(CycleType cycletype)
		{
			this.SetControlsStyle(cycletype);
			this.GetLocalConfigParam();
			this.nTNumericUpDown_BIAS_PLine1.Value = this.PLine1;
			this.nTNumericUpDown_BIAS_PLine7.Value = this.PLine7;
			this.InitControls();
		}
		private void InitColorForm()
		{
			// Each combo offers the same five colors; stored colors are selected afterwards.
			foreach (NTColorComboBox combo in new[] { this.nTColorComboBox_BIAS_Column1MarkColor, this.nTColorComboBox_BIAS_TrackLine1MarkColor, this.nTColorComboBox_BIAS_TrackLine2MarkColor })
				combo.Items.AddRange(new object[] { System.Drawing.Color.White, System.Drawing.Color.Yellow, System.Drawing.Color.Magenta, System.Drawing.Color.Lime, System.Drawing.Color.Cyan });
			this.GetLocalColorParam();
		}
		/// <summary>
		/// 选中周期保存过的七个周期（顺序同 SetGlobalConfigParam），没有保存的取默认值
		/// </summary>
		private void GetLocalConfigParam()
		{
			float[] saved = iManager.IndicatorParams.Get(this.Indiname, this.nTQCoboBoxControl_BIAS_CycleType.CycleType);
			// Defaults are in storage order, not field order: slot 2 is PLine7 (250), and slots 3
			// to 6 are PLine3 to PLine6.
			decimal[] defaults = { 6m, 12m, 250m, 24m, 72m, 144m, 250m };
			decimal[] lines = new decimal[7];
			for (int i = 0; i < 7; i++)
				lines[i] = i < saved.Length && saved[i] > 0 ? (decimal)saved[i] : defaults[i];
			this.PLine1 = lines[0]; this.PLine2 = lines[1]; this.PLine7 = lines[2]; this.PLine3 = lines[3];
			this.PLine4 = lines[4]; this.PLine5 = lines[5]; this.PLine6 = lines[6];
		}
		private void GetLocalColorParam()
		{
			// Colors are keyed by indicator name and slot 0 to 2 with no cycle; White, Yellow and
			// Magenta are the fallbacks.
			this.nTColorComboBox_BIAS_Column1MarkColor.SelectedColor = iManager.IndicatorParams.GetColor(this.Indiname, 0, System.Drawing.Color.White);
			this.nTColorComboBox_BIAS_TrackLine1MarkColor.SelectedColor = iManager.IndicatorParams.GetColor(this.Indiname, 1, System.Drawing.Color.Yellow);
			this.nTColorComboBox_BIAS_TrackLine2MarkColor.SelectedColor = iManager.IndicatorParams.GetColor(this.Indiname, 2, System.Drawing.Color.Magenta);
		}
		private void InitControls()
		{
			this.nTNumericUpDown_BIAS_PLine2.Value = this.PLine2;
		}
		/// <summary>
		/// 保存七个周期：g 为 0 存选中的周期，否则存为各周期共用；面板上的三个（BIAS1、BIAS2、BIAS3 即 PLine7）
		/// 存在前三位，指标计算按 N1、N2、N3 读它们
		/// </summary>
		private void SetGlobalConfigParam(int g)
		{
			// Must keep the slot order that GetLocalConfigParam reads, or values would load into
			// the wrong fields.
			float[] lines = { (float)this.PLine1, (float)this.PLine2, (float)this.PLine7, (float)this.PLine3, (float)this.PLine4, (float)this.PLine5, (float)this.PLine6 };
			// Zero stores under the selected cycle; any other g passes a null cycle.
			iManager.IndicatorParams.Set(this.Indiname, g == 0 ? this.nTQCoboBoxControl_BIAS_CycleType.CycleType : (CycleType?)null, lines);
		}
		private void SetGlobalColorParam(int g)
		{
			iManager.IndicatorParams.SetColor(this.Indiname, 0, this.nTColorComboBox_BIAS_Column1MarkColor.SelectedColor);
			iManager.IndicatorParams.SetColor(this.Indiname, 1, this.nTColorComboBox_BIAS_TrackLine1MarkColor.SelectedColor);
			iManager.IndicatorParams.SetColor(this.Indiname, 2, this.nTColorComboBox_BIAS_TrackLine2MarkColor.SelectedColor);
		}
		private bool OkColorComboBox()
		{
			return true;
		}
		/// <summary>
		/// 通知图表按新参数重算指标
		/// </summary>
		private void LoadIndicatorTechPar()
		{
			// The null check skips the call when nobody has subscribed.
			if (this.CRefresh != null)
			{
				this.CRefresh();
			}
		}
		private void nTButton_BIAS_ResetCommonConfig_Click(object sender, EventArgs e)
		{
			// Rereads storage for the current cycle, discarding edits not yet confirmed.
			this.InitConfigForm(this.nTQCoboBoxControl_BIAS_CycleType.CycleType);
		}
		private void nTButton_BIAS_OKCommonConfig_Click(object sender, EventArgs e)
		{
			// Copies the three editors into their fields before saving; fields without editors
			// keep their loaded values.
			this.PLine1 = this.nTNumericUpDown_BIAS_PLine1.Value;
			this.PLine2 = this.nTNumericUpDown_BIAS_PLine2.Value;
			this.PLine7 = this.nTNumericUpDown_BIAS_PLine7.Value;
			// Stores under the selected cycle only, then notifies subscribers.
			this.SetGlobalConfigParam(0);
			this.LoadIndicatorTechPar();
		}
		private void nTButton_BIAS_ResetSpecialConfig_Click(object sender, EventArgs e)
		{
			// Reselects the stored colors, discarding unconfirmed picks.
			this.GetLocalColorParam();
		}
		private void nTButton_BIAS_OKSpecialConfig_Click(object sender, EventArgs e)
		{
			if (this.OkColorComboBox())
			{
				// Stores the three picked colors, which carry no cycle, then notifies subscribers.
				this.SetGlobalColorParam(0);
				this.LoadIndicatorTechPar();
			}
		}
		private void nTButton_BIAS_DefaultCommonConfig_Click(object sender, EventArgs e)
		{
			// Only fills the editors with 6, 12 and 250; nothing is stored until confirm is
			// pressed.
			this.nTNumericUpDown_BIAS_PLine1.Value = 6m;
			this.nTNumericUpDown_BIAS_PLine2.Value = 12m;
			this.nTNumericUpDown_BIAS_PLine7.Value = 250m;
		}
		private void nTButton_BIAS_DefaultSpecialConfig_Click(object sender, EventArgs e)
		{
			this.nTColorComboBox_BIAS_Column1MarkColor.SelectedColor = System.Drawing.Color.White;
			this.nTColorComboBox_BIAS_TrackLine1MarkColor.SelectedColor = System.Drawing.Color.Yellow;
			this.nTColorComboBox_BIAS_TrackLine2MarkColor.SelectedColor = System.Drawing.Color.Magenta;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds both tabs in code. Rows step 28 pixels down, so the third editor sits at y 96
		/// beside its label at y 98. Parameter buttons step 80 pixels across, at x 10, 90 and 170.
		/// The BIAS1 to BIAS3 names label both the period editors and the color combos, and each
		/// editor accepts 1 to 1000.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new Container();
			this.nTTabControl1 = new NTTabControl();
			this.tabPageCommonConfig_BIAS = new TabPage();
			this.tabPageSpecialConfig_BIAS = new TabPage();
			this.nTQCoboBoxControl_BIAS_CycleType = new QCoboBoxControl();
			this.nTLabel1 = new NTLabel();
			this.nTLabel2 = new NTLabel();
			this.nTLabel3 = new NTLabel();
			this.nTNumericUpDown_BIAS_PLine1 = new NTNumericUpDown();
			this.nTNumericUpDown_BIAS_PLine2 = new NTNumericUpDown();
			this.nTNumericUpDown_BIAS_PLine7 = new NTNumericUpDown();
			this.nTButton_BIAS_OKCommonConfig = new NTButton();
			this.nTButton_BIAS_ResetCommonConfig = new NTButton();
			this.nTButton_BIAS_DefaultCommonConfig = new NTButton();
			this.nTLabel4 = new NTLabel();
			this.nTLabel5 = new NTLabel();
			this.nTLabel6 = new NTLabel();
			this.nTColorComboBox_BIAS_Column1MarkColor = new NTColorComboBox();
			this.nTColorComboBox_BIAS_TrackLine1MarkColor = new NTColorComboBox();
			this.nTColorComboBox_BIAS_TrackLine2MarkColor = new NTColorComboBox();
			this.nTButton_BIAS_OKSpecialConfig = new NTButton();
			this.nTButton_BIAS_ResetSpecialConfig = new NTButton();
			this.colorDialog1 = new ColorDialog();
			this.nTTabControl1.SuspendLayout();
			this.SuspendLayout();
			this.nTTabControl1.Controls.Add(this.tabPageCommonConfig_BIAS);
			this.nTTabControl1.Controls.Add(this.tabPageSpecialConfig_BIAS);
			this.nTTabControl1.Dock = DockStyle.Fill;
			this.tabPageCommonConfig_BIAS.Text = "参数";
			this.tabPageSpecialConfig_BIAS.Text = "颜色";
			// 参数页：周期、三个周期长度和确定、重置、默认
			this.nTQCoboBoxControl_BIAS_CycleType.Location = new System.Drawing.Point(10, 8);
			this.nTQCoboBoxControl_BIAS_CycleType.Size = new System.Drawing.Size(120, 22);
			this.nTQCoboBoxControl_BIAS_CycleType.ChangeCycleEvent += new CycleEvent(this.InitConfigForm);
			this.tabPageCommonConfig_BIAS.Controls.Add(this.nTQCoboBoxControl_BIAS_CycleType);
			NTLabel[] paramLabels = { this.nTLabel1, this.nTLabel2, this.nTLabel3 };
			NTNumericUpDown[] lines = { this.nTNumericUpDown_BIAS_PLine1, this.nTNumericUpDown_BIAS_PLine2, this.nTNumericUpDown_BIAS_PLine7 };
			string[] names = { "BIAS1", "BIAS2", "BIAS3" };
			for (int i = 0; i < 3; i++)
			{
				paramLabels[i].Location = new System.Drawing.Point(10, 42 + i * 28);
				paramLabels[i].Size = new System.Drawing.Size(60, 20);
				paramLabels[i].Text = names[i];
				lines[i].Location = new System.Drawing.Point(80, 40 + i * 28);
				lines[i].Size = new System.Drawing.Size(70, 22);
				lines[i].Minimum = 1;
				lines[i].Maximum = 1000;
				this.tabPageCommonConfig_BIAS.Controls.Add(paramLabels[i]);
				this.tabPageCommonConfig_BIAS.Controls.Add(lines[i]);
			}
			NTButton[] commonButtons = { this.nTButton_BIAS_OKCommonConfig, this.nTButton_BIAS_ResetCommonConfig, this.nTButton_BIAS_DefaultCommonConfig };
			string[] commonTexts = { "确定", "重置", "默认" };
			for (int i = 0; i < 3; i++)
			{
				commonButtons[i].Location = new System.Drawing.Point(10 + i * 80, 130);
				commonButtons[i].Size = new System.Drawing.Size(72, 26);
				commonButtons[i].Text = commonTexts[i];
				this.tabPageCommonConfig_BIAS.Controls.Add(commonButtons[i]);
			}
			this.nTButton_BIAS_OKCommonConfig.Click += new EventHandler(this.nTButton_BIAS_OKCommonConfig_Click);
			this.nTButton_BIAS_ResetCommonConfig.Click += new EventHandler(this.nTButton_BIAS_ResetCommonConfig_Click);
			this.nTButton_BIAS_DefaultCommonConfig.Click += new EventHandler(this.nTButton_BIAS_DefaultCommonConfig_Click);
			// 颜色页：三条线的颜色和确定、重置
			NTLabel[] colorLabels = { this.nTLabel4, this.nTLabel5, this.nTLabel6 };
			NTColorComboBox[] colors = { this.nTColorComboBox_BIAS_Column1MarkColor, this.nTColorComboBox_BIAS_TrackLine1MarkColor, this.nTColorComboBox_BIAS_TrackLine2MarkColor };
			for (int i = 0; i < 3; i++)
			{
				colorLabels[i].Location = new System.Drawing.Point(10, 12 + i * 28);
				colorLabels[i].Size = new System.Drawing.Size(60, 20);
				colorLabels[i].Text = names[i];
				colors[i].Location = new System.Drawing.Point(80, 10 + i * 28);
				colors[i].Size = new System.Drawing.Size(90, 22);
				this.tabPageSpecialConfig_BIAS.Controls.Add(colorLabels[i]);
				this.tabPageSpecialConfig_BIAS.Controls.Add(colors[i]);
			}
			this.nTButton_BIAS_OKSpecialConfig.Location = new System.Drawing.Point(10, 130);
			this.nTButton_BIAS_OKSpecialConfig.Size = new System.Drawing.Size(72, 26);
			this.nTButton_BIAS_OKSpecialConfig.Text = "确定";
			this.nTButton_BIAS_OKSpecialConfig.Click += new EventHandler(this.nTButton_BIAS_OKSpecialConfig_Click);
			this.nTButton_BIAS_ResetSpecialConfig.Location = new System.Drawing.Point(90, 130);
			this.nTButton_BIAS_ResetSpecialConfig.Size = new System.Drawing.Size(72, 26);
			this.nTButton_BIAS_ResetSpecialConfig.Text = "重置";
			this.nTButton_BIAS_ResetSpecialConfig.Click += new EventHandler(this.nTButton_BIAS_ResetSpecialConfig_Click);
			this.tabPageSpecialConfig_BIAS.Controls.Add(this.nTButton_BIAS_OKSpecialConfig);
			this.tabPageSpecialConfig_BIAS.Controls.Add(this.nTButton_BIAS_ResetSpecialConfig);
			this.Controls.Add(this.nTTabControl1);
			this.Name = "BIAS";
			this.Size = new System.Drawing.Size(280, 200);
			this.nTTabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
