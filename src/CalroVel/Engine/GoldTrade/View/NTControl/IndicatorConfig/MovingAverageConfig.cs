/*
 * Lets the user edit and save the moving-average parameters and signal colors of one indicator for
 * one cycle. The constructor that takes a name and a cycle loads twelve decimals from
 * GlobalInfoProvider into fields and shows the first six in numeric boxes. Only for the 均线八法
 * formula does it also preset and show the six signal color combos. SaveParams checks that the
 * boxes descend strictly, copies the six edited values into the fields, stores all twelve values
 * plus any signal colors, and raises RefreshIndicatorConfig. The reset handlers copy field values
 * back into the boxes, so the fields hold the last loaded or saved values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl;
using CalroVel.UI;
using CalroVel.Engine.GoldTrade.Model;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class MovingAverageConfig : UserControl
    {
        public delegate void ConfigRefresh();
        /// <summary>
        /// Raised at the end of a successful SaveParams, after the parameters and colors have been
        /// stored.
        /// </summary>
        public event ConfigRefresh RefreshIndicatorConfig;

        /// <summary>
        /// Set by LoadFormulaName. Its value picks the branches in LoadConfig, ValidateParams,
        /// SaveParams and the reset handlers.
        /// </summary>
        private string _formulaName;
        /// <summary>
        /// The twelve fields below follow the order of the list from GetParams, indexes 0 to 11.
        /// SaveParams writes them back in the same order.
        /// </summary>
        private decimal _goldenCross1Short;
        private decimal _goldenCross1Long;
        private decimal _goldenCross2Short;
        private decimal _goldenCross2Long;
        private decimal _deadCross1Short;
        private decimal _deadCross1Long;
        private decimal _deadCross2Short;
        private decimal _deadCross2Long;
        /// <summary>
        /// The last six values are never shown or edited here. SaveParams stores them unchanged.
        /// </summary>
        private decimal _support1Short;
        private decimal _support1Long;
        private decimal _pressure1Short;
        private decimal _pressure1Long;

        /// <summary>
        /// The parameterless constructor keeps this default but never calls LoadConfig, so its
        /// fields stay zero and its color combos stay empty.
        /// </summary>
        string _indiname = "MA";   //指标名

        private System.ComponentModel.IContainer components;
        private CalroVel.UI.NTTabControl tabControlConfig;
        private System.Windows.Forms.TabPage tabPageParams;
        private System.Windows.Forms.TabPage tabPageSignals;
        private CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl.QCoboBoxControl cycleCombo;
        /// <summary>
        /// The six boxes map to golden cross 1 (numFast*), golden cross 2 (numMid*) and dead cross
        /// 1 (numSlow*), short then long.
        /// </summary>
        private CalroVel.UI.NTNumericUpDown numFastShort;
        private CalroVel.UI.NTButton btnEightRules;
        private CalroVel.UI.NTButton btnBreakReversal;
        private CalroVel.UI.NTNumericUpDown numFastLong;
        private CalroVel.UI.NTNumericUpDown numMidShort;
        private CalroVel.UI.NTButton button1;
        private CalroVel.UI.NTLabel label1;
        private CalroVel.UI.NTButton button2;
        private CalroVel.UI.NTButton button3;
        private System.Windows.Forms.ColorDialog colorDialog;
        private CalroVel.UI.NTColorComboBox cmbLongBuyColor;
        private CalroVel.UI.NTLabel label2;
        private CalroVel.UI.NTLabel label3;
        private CalroVel.UI.NTLabel label4;
        private CalroVel.UI.NTLabel label5;
        private CalroVel.UI.NTNumericUpDown numMidLong;
        private CalroVel.UI.NTLabel label6;
        private CalroVel.UI.NTNumericUpDown numSlowShort;
        private CalroVel.UI.NTLabel label7;
        private CalroVel.UI.NTNumericUpDown numSlowLong;
        private CalroVel.UI.NTColorComboBox cmbLongShortColor;
        private CalroVel.UI.NTLabel label8;
        private CalroVel.UI.NTColorComboBox cmbReversalBuyColor;
        private CalroVel.UI.NTLabel label9;
        private CalroVel.UI.NTColorComboBox cmbReversalShortColor;
        private CalroVel.UI.NTLabel label10;
        private CalroVel.UI.NTColorComboBox cmbTrendRestartColor;
        private CalroVel.UI.NTLabel label11;
        private CalroVel.UI.NTColorComboBox cmbTrendHoldColor;
        private CalroVel.UI.NTLabel lblBasicParams;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MovingAverageConfig()
        {
            InitializeComponent();
            InitialStyle();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_indiname">指标名</param>
        /// <param name="_cycletype">周期</param>
        public MovingAverageConfig(string _indiname, CycleType _cycletype)
        {
            // The name must be set before LoadConfig, which reads it for every lookup. LoadConfig
            // runs last because it writes into the controls.
            this._indiname = _indiname;
            InitializeComponent();
            InitialStyle();
            LoadConfig(_cycletype);
        }

        #region 私有方法
        /// <summary>
        /// 参数和显示加载
        /// </summary>
        /// <param name="_cycletype">周期</param>
        private void LoadConfig(CycleType _cycletype)
        {
            // Any exception ends the whole load silently, so the steps after the failing one are
            // skipped.
            try
            {
                // SaveParams later stores under cycleCombo.CycleType, so the values go to whatever
                // cycle the combo shows at save time.
                this.cycleCombo.DDCB.Text = _cycletype.ToCycleString();

                LoadFormulaName(_indiname);  //计算公式的名称

                //均线参数
                List<decimal> _list = GlobalInfoProvider.GetParams(_indiname, _cycletype);

                // If the list is null or has fewer than 12 items, the fields keep their current
                // values. On a new instance those are all zero, and zeros are what get shown.
                if (_list != null && _list.Count >= 12)
                {
                    _goldenCross1Short = _list[0];  //金叉1短
                    _goldenCross1Long = _list[1];  //金叉1长
                    _goldenCross2Short = _list[2];  //金叉2短
                    _goldenCross2Long = _list[3];  //金叉2长
                    _deadCross1Short = _list[4];  //死叉1短
                    _deadCross1Long = _list[5];  //死叉1长
                    _deadCross2Short = _list[6];  //死叉2短
                    _deadCross2Long = _list[7];  //死叉2长
                    _support1Short = _list[8];  //支撑1短
                    _support1Long = _list[9];  //支撑1长
                    _pressure1Short = _list[10];  //压力1短
                    _pressure1Long = _list[11];  //压力1长
                }

                LoadParamsToControls();    //加载参数到控件上

                //设置信号颜色和显示隐藏控件
                if (_formulaName == "均线八法")
                {
                    #region 信号颜色
                    // Each lookup takes the first color stored for the signal name and turns it
                    // into a combo index. The combos must already hold the color names that
                    // LoadFormulaName adds.
                    this.cmbLongBuyColor.SelectedIndex = IndicatorHelper.ColorHelper.GetColorIndex(GlobalInfoProvider.GetColors(this._indiname, _cycletype, "长线买入信号")[0]);
                    this.cmbLongShortColor.SelectedIndex = IndicatorHelper.ColorHelper.GetColorIndex(GlobalInfoProvider.GetColors(this._indiname, _cycletype, "长线看空信号")[0]);
                    this.cmbReversalBuyColor.SelectedIndex = IndicatorHelper.ColorHelper.GetColorIndex(GlobalInfoProvider.GetColors(this._indiname, _cycletype, "反转买入信号")[0]);
                    this.cmbReversalShortColor.SelectedIndex = IndicatorHelper.ColorHelper.GetColorIndex(GlobalInfoProvider.GetColors(this._indiname, _cycletype, "反转做空信号")[0]);
                    this.cmbTrendRestartColor.SelectedIndex = IndicatorHelper.ColorHelper.GetColorIndex(GlobalInfoProvider.GetColors(this._indiname, _cycletype, "趋势再启动信号")[0]);
                    this.cmbTrendHoldColor.SelectedIndex = IndicatorHelper.ColorHelper.GetColorIndex(GlobalInfoProvider.GetColors(this._indiname, _cycletype, "多空趋势维持信号")[0]);
                    #endregion

                    this.SetSignalControlsVisible(true);
                }
                else
                {
                    this.SetSignalControlsVisible(false); //隐藏多余的控件
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 计算公式的名称
        /// </summary>
        /// <param name="indiname"></param>
        private void LoadFormulaName(string indiname)
        {
            // Maps the indicator name to an IndicatorType, whose name is then converted into the
            // formula name compared elsewhere.
            NTControl.NTConstant.IndicatorType _itype = IndicatorHelper.GetIndicatorType(indiname);

            _formulaName = _itype.ToString().ToFormulaName();   //指标名

            this.btnEightRules.Text = "均线八法";
            this.lblBasicParams.Text = "\u57FA\u7840\u53C2\u6570";
            this.btnBreakReversal.Text = "\u7A81\u7834\u53CD\u8F6C";

            // cmbLongBuyColor is filled first because it is the source for the other five combos.
            // The method adds items without clearing, so each call appends another full set.
            this.cmbLongBuyColor.Items.AddRange(IndicatorHelper.GetColorNames());

            //颜色加载
            this.cmbLongShortColor.Items.AddRange(this.cmbLongBuyColor.Items);
            this.cmbReversalBuyColor.Items.AddRange(this.cmbLongBuyColor.Items);
            this.cmbReversalShortColor.Items.AddRange(this.cmbLongBuyColor.Items);
            this.cmbTrendRestartColor.Items.AddRange(this.cmbLongBuyColor.Items);
            this.cmbTrendHoldColor.Items.AddRange(this.cmbLongBuyColor.Items);
        }

        /// <summary>
        /// 加载参数到控件上
        /// </summary>
        private void LoadParamsToControls()
        {
            try
            {
            // All six assignments share one try block, so a value the box rejects leaves that box
            // and the ones after it unchanged.
            this.numFastShort.Value = _goldenCross1Short;
            this.numFastLong.Value = _goldenCross1Long;
            this.numMidShort.Value = _goldenCross2Short;
            this.numMidLong.Value = _goldenCross2Long;
            this.numSlowShort.Value = _deadCross1Short;
            this.numSlowLong.Value = _deadCross1Long;
            }
            catch (Exception) { }
    }

        /// <summary>
        /// 验证参数设置是否正确
        /// </summary>
        /// <returns></returns>
        private bool ValidateParams()
        {
            decimal fastma = 0;
            decimal mid1fastma = 0;
            decimal mid2fastma = 0;
            decimal slowma = 0;

            // Every listed formula reads the same boxes. For any other formula name all four
            // values stay 0, the check below fails, and saving is refused.
            switch (_formulaName)
            {
                case "MA":
                case "均线八法":
                    // The order compared is fast short > mid short > slow long > mid long, not the
                    // order of the boxes on the form.
                    fastma = this.numFastShort.Value;
                    mid1fastma = this.numMidShort.Value;
                    mid2fastma = this.numSlowLong.Value;
                    slowma = this.numMidLong.Value;
                    break;
                case "大盘参考均线":   //时间周期切换，重新加载参数
                    fastma = this.numFastShort.Value;
                    mid1fastma = this.numMidShort.Value;
                    mid2fastma = this.numSlowLong.Value;
                    slowma = this.numMidLong.Value;
                    break;
            }

            // Values must descend strictly. For example, 60, 30, 20, 10 passes. 60, 30, 30, 10
            // fails because 30 <= 30.
            if (fastma <= mid1fastma || mid1fastma <= mid2fastma || mid2fastma <= slowma)
            {
            // The parameters are reset before the message says so; whatever the answer, the result
            // is false.
                ResetParams();
            if (MessageBox.Show("\u4F60\u8F93\u5165\u7684\u53C2\u6570\u4E0D\u5408\u6CD5\uFF0C \u7CFB\u7EDF\u5DF2\u91CD\u7F6E\u53C2\u6570\uFF01", "\u8B66\u544A", MessageBoxButtons.YesNoCancel) ==
        DialogResult.Yes)
                    return false;

                return false;
            }

            return true;
        }

        private void InitialStyle()
        {
            // The tab pages copy the control's background so both pages match the dark color set
            // here.
            this.BackColor = Color.FromArgb(25, 45, 45);
            this.ForeColor = Color.White;
            this.tabPageParams.BackColor = this.tabPageSignals.BackColor = this.BackColor;
        }

        /// <summary>
        /// 信号颜色只对均线八法有用
        /// </summary>
        private void SetSignalControlsVisible(bool visible)
        {
            // Only the direct children of the signals page are toggled, and every one of them is.
            foreach (Control control in this.tabPageSignals.Controls)
                control.Visible = visible;
        }

        /// <summary>
        /// 回到读入的参数
        /// </summary>
        private void ResetParams()
        {
            // Puts the six fields back into the boxes. This undoes edits back to the last loaded
            // or saved values.
            LoadParamsToControls();
        }

        /// <summary>
        /// 参数合法时保存选中周期的十二个参数（后六个为读入的值）和信号颜色，并通知刷新
        /// </summary>
        private void SaveParams(object sender, EventArgs e)
        {
            // On failure ValidateParams has already reset the boxes and shown its message, so
            // nothing is stored.
            if (!ValidateParams())
                return;
            _goldenCross1Short = numFastShort.Value;
            _goldenCross1Long = numFastLong.Value;
            _goldenCross2Short = numMidShort.Value;
            _goldenCross2Long = numMidLong.Value;
            _deadCross1Short = numSlowShort.Value;
            _deadCross1Long = numSlowLong.Value;
            // The list keeps GetParams order, so LoadConfig can read it back by the same indexes.
            GlobalInfoProvider.SetParams(_indiname, cycleCombo.CycleType, new List<decimal>
            {
                _goldenCross1Short, _goldenCross1Long, _goldenCross2Short, _goldenCross2Long, _deadCross1Short, _deadCross1Long,
                _deadCross2Short, _deadCross2Long, _support1Short, _support1Long, _pressure1Short, _pressure1Long,
            });
            if (_formulaName == "均线八法")
            {
                // The i-th combo is paired with GlobalInfoProvider.Signals[i], so this array order
                // must match that list.
                NTColorComboBox[] combos = { cmbLongBuyColor, cmbLongShortColor, cmbReversalBuyColor, cmbReversalShortColor, cmbTrendRestartColor, cmbTrendHoldColor };
                // Math.Max turns a missing selection (-1) into index 0, so the first color is
                // stored instead.
                for (int i = 0; i < combos.Length; i++)
                    GlobalInfoProvider.SetColor(_indiname, GlobalInfoProvider.Signals[i], IndicatorHelper.Colors[Math.Max(0, combos[i].SelectedIndex)]);
            }
            if (RefreshIndicatorConfig != null)
                RefreshIndicatorConfig();
        }

        #region 研究界面使用

        /// <summary>
        /// 重新设置快线参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetFastParams(object sender, EventArgs e)
        {
            // Restores the fast pair from the loaded golden cross 1 values.
            switch (_formulaName)
            {
                case "MA":
                case "均线八法":
                       this.numFastShort.Value=_goldenCross1Short;
                       this.numFastLong.Value=_goldenCross1Long;
                       break;
                case "大盘参考均线":  
                       this.numFastShort.Value=_goldenCross1Short;
                       this.numFastLong.Value=_goldenCross1Long;
                       break;
            }
        }


        /// <summary>
        /// 重新设置中线参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetMidParams(object sender, EventArgs e)
        {
            // Restores the mid pair from the loaded golden cross 2 values, with the same formula
            // names as the fast reset.
            switch (_formulaName)
            {
                case "MA":
                case "均线八法":
                       this.numMidShort.Value=_goldenCross2Short;
                       this.numMidLong.Value=_goldenCross2Long;
                       break;
                case "大盘参考均线":
                       this.numMidShort.Value=_goldenCross2Short;
                       this.numMidLong.Value=_goldenCross2Long;           
                       break;
            }
        }

        /// <summary>
        /// 重新设置慢线参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetSlowParams(object sender, EventArgs e)
        {
            // Restores the slow pair from the loaded dead cross 1 values. Formula names not listed
            // leave the boxes unchanged.
            switch (_formulaName)
            {
                case "MA":
                case "均线八法":
                                       this.numSlowShort.Value=_deadCross1Short;
                        this.numSlowLong.Value=_deadCross1Long;

                    break;
                case "大盘参考均线":
                    this.numSlowShort.Value=_deadCross1Short;
                        this.numSlowLong.Value=_deadCross1Long;
                   break;
            }
        }
        #endregion

        #endregion
    }
}
