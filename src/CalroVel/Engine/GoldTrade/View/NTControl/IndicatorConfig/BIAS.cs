using CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl;
using CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl;
using CalroVel.UI;
using PublicLib.Global.Skins;
using PublicLib.Struct;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
	public class BIAS : UserControl
	{
		/// <summary>
		/// Signature for the refresh callback; it takes no arguments, so a listener must read the
		/// new settings itself.
		/// </summary>
		public delegate void ConfigRefresh();
		private string Indiname = "BIAS";
		/// <summary>
		/// Default period lengths for the indicator lines, in the order PLine1..PLine7; the numeric
		/// inputs are filled from these fields.
		/// </summary>
		private decimal PLine1 = 6m;
		private decimal PLine2 = 12m;
		private decimal PLine3 = 24m;
		private decimal PLine4 = 72m;
		private decimal PLine5 = 144m;
		private decimal PLine6 = 250m;
		private decimal PLine7 = 250m;
		private BIAS.ConfigRefresh CRefresh;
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
		public event BIAS.ConfigRefresh RefreshIndicatorConfig
		{
			add
			{
			}
			remove
			{
			}
		}
		public BIAS()
		{
		}
		/// <summary>
		/// _cycletype selects which chart cycle's settings this panel shows and edits.
		/// </summary>
		public BIAS(string _indiname, CycleType _cycletype)
		{
		}
		private void SetControlsStyle(CycleType ct)
		{
		}
		private void InitConfigForm(CycleType cycletype)
		{
		}
		private void InitColorForm()
		{
		}
		private void GetLocalConfigParam()
		{
		}
		private void GetLocalColorParam()
		{
		}
		private void InitControls()
		{
			// NumericUpDown.Value throws ArgumentOutOfRangeException when the value lies outside
			// Minimum..Maximum, so the control's range must already admit PLine2 when this runs.
			this.nTNumericUpDown_BIAS_PLine2.Value = this.PLine2;
		}
		private void SetGlobalConfigParam(int g)
		{
		}
		private void SetGlobalColorParam(int g)
		{
		}
		/// <summary>
		/// This always returns true, so callers never take the rejection path.
		/// </summary>
		private bool OkColorComboBox()
		{
			return true;
		}
		private void LoadIndicatorTechPar()
		{
		}
		private void nTButton_BIAS_ResetCommonConfig_Click(object sender, EventArgs e)
		{
		}
		private void nTButton_BIAS_OKCommonConfig_Click(object sender, EventArgs e)
		{
		}
		private void nTButton_BIAS_ResetSpecialConfig_Click(object sender, EventArgs e)
		{
		}
		private void nTButton_BIAS_OKSpecialConfig_Click(object sender, EventArgs e)
		{
		}
		private void nTButton_BIAS_DefaultCommonConfig_Click(object sender, EventArgs e)
		{
		}
		private void nTButton_BIAS_DefaultSpecialConfig_Click(object sender, EventArgs e)
		{
		}
		protected override void Dispose(bool disposing)
		{
		}
		/// <summary>
		/// The debugger steps over this designer-generated setup instead of into it.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
		}
	}
}
