/*
 * Lets the user view and edit three numeric parameters of one indicator for a chosen cycle type.
 * Values come from NTDataCache by indicator name, parameter index 1 to 3 and cycle type. Each
 * parameter's allowed range comes from the indicator's section for the same index and is held in
 * six fields. The three boxes are pulled back into those ranges whenever they change. confirmBtu
 * writes all three values back for the cycle shown in cycleToolBar.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PublicLib.Struct;
using PublicLib;
using CalroVel.UI;
using CalroVel.Engine.GoldTrade.Domain;
using CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    using CycleType = PublicLib.Struct.CycleType;

    public partial class DMA : UserControl
    {
        public delegate void ConfigRefresh(string indicatorName, CycleType cycleType);

        string indicatorName;                                                           //当前的指标名称
        /// <summary>
        /// mlshort/mllong bound parameter 1, dmashort/dmalong parameter 2 and ametashort/ametalong
        /// parameter 3; indicatorValue reads them when clamping.
        /// </summary>
        decimal mlshort, mllong, dmashort, dmalong, ametashort, ametalong;              //三个参数的最小值和最大值
        public event ConfigRefresh RefreshIndicatorConfig;                              //声明委托，让外层接收

        private IContainer components;
        private NTTabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private QCoboBoxControl cycleToolBar;
        /// <summary>
        /// d1CNum, d2CNum and glaCNum edit parameters 1, 2 and 3; every load, clamp and save uses
        /// that index mapping.
        /// </summary>
        private NTNumericUpDown d1CNum;
        private NTButton ntButton1;
        private NTButton ntButton2;
        private NTNumericUpDown d2CNum;
        private NTNumericUpDown glaCNum;
        private NTButton ntButton3;
        private NTLabel ntLabel1;
        private NTLabel ntLabel2;
        private NTButton ntButton4;
        private NTButton ntButton5;
        private ColorDialog colorDialog1;
        private NTColorComboBox ctrlColor1;
        private NTColorComboBox ctrlColor2;
        private NTLabel ntLabel3;
        private NTLabel ntLabel4;
        private NTLabel ntLabel5;

        public DMA()
        {
            InitializeComponent();
        }
        public DMA(string _indiname, CycleType _cycletype)
        {
            InitializeComponent();

            indicatorName = _indiname;                                          //初始化指标名称
            // For Day the toolbar cycle is set before the values are loaded; for every other cycle
            // the order is reversed. Both paths end with the same cycle and values.
            if (_cycletype == CycleType.Day)                             //初始化选中的控件
            {
                iniToolBar(_cycletype);
                initData(_cycletype);
            }
            else
            {
                initData(_cycletype);
                iniToolBar(_cycletype);
            }
            // Called directly with null arguments, which it ignores; it reloads the six range
            // fields and applies them as each box's Minimum and Maximum.
            cbo_linename_SelectedIndexChanged(null, null);                     //初始化参数框
        }

        //当工具条点击的时候
        void cmdnext(CycleType cycleType)
        {
            // Passes the current indicator name and the clicked cycle to the outer handler, which
            // decides how to reload.
            RefreshIndicatorConfig(indicatorName, cycleType);                           //委托向外传递
        }
        //工具条变化的时候
        void ChangeCyc(CycleType cycleType)
        {
            // Reloads the three values and the range fields for the new cycle, but does not
            // reapply Minimum and Maximum to the boxes.
            initData(cycleType);
        }

        #region 页面载入
        /// <summary>
        /// 初始化DMA所有数据
        /// </summary>
        private void initData(CycleType cycleType)
        {
            d1CNum.Value = Convert.ToInt32(NTDataCache.GetIndicatorParams(indicatorName, 1, cycleType));
            d2CNum.Value = Convert.ToInt32(NTDataCache.GetIndicatorParams(indicatorName, 2, cycleType));
            glaCNum.Value = Convert.ToInt32(NTDataCache.GetIndicatorParams(indicatorName, 3, cycleType));
            initNumericUpDown();
        }
        /// <summary>
        /// 初始化NumericalUpDown控件的六个参数
        /// </summary>
        private void initNumericUpDown()
        {
            // Sections are looked up by the same indices 1 to 3 as the values; the ranges do not
            // depend on cycle type.
            mlshort = Convert.ToDecimal(NTDataCache.GetIndicatorSection(indicatorName, 1).MinValue);
            mllong = Convert.ToDecimal(NTDataCache.GetIndicatorSection(indicatorName, 1).MaxValue);
            dmashort = Convert.ToDecimal(NTDataCache.GetIndicatorSection(indicatorName, 2).MinValue);
            dmalong = Convert.ToDecimal(NTDataCache.GetIndicatorSection(indicatorName, 2).MaxValue);
            ametashort = Convert.ToDecimal(NTDataCache.GetIndicatorSection(indicatorName, 3).MinValue);
            ametalong = Convert.ToDecimal(NTDataCache.GetIndicatorSection(indicatorName, 3).MaxValue);
        }
        /// <summary>
        /// 参数框的范围取参数节的最小值、最大值
        /// </summary>
        private void cbo_linename_SelectedIndexChanged(object sender, EventArgs e)
        {
            initNumericUpDown();
            d1CNum.Minimum = mlshort;
            d1CNum.Maximum = mllong;
            d2CNum.Minimum = dmashort;
            d2CNum.Maximum = dmalong;
            glaCNum.Minimum = ametashort;
            glaCNum.Maximum = ametalong;
        }
        /// <summary>
        /// 初始化ToolBar还有相关指标，点击toolbar的时候。
        /// </summary>
        private void iniToolBar(CycleType cycleType)
        {
            cycleToolBar.CycleType = cycleType;
        }
        #endregion        

        #region 响应操作栏按钮

        /// <summary>
        /// 点击增加按钮的时候
        /// </summary>
        private void OkCloseTodo()
        {
            // Saves first, then hides the hosting top-level window rather than disposing it.
            confirmBtu(null, null);
            this.TopLevelControl.Hide();
        }
        #endregion

        #region 参数控件的值变化的时候触发

        private void d1CNum_ValueChanged(object sender, EventArgs e)
        {
            indicatorValue(1);
        }
        private void d2CNum_ValueChanged(object sender, EventArgs e)
        {
            indicatorValue(2);
        }
        private void glaCNum_ValueChanged(object sender, EventArgs e)
        {
            indicatorValue(3);
        }
        /// <summary>
        /// 参数的值发生改变后：第 num 个参数超出它的范围时拉回范围内
        /// </summary>
        /// <param name="num"></param>
        private void indicatorValue(int num)
        {
            // num 1 and 2 pick the first two boxes and ranges; any other value falls through to
            // the third.
            NumericUpDown box = num == 1 ? d1CNum : num == 2 ? d2CNum : glaCNum;
            decimal min = num == 1 ? mlshort : num == 2 ? dmashort : ametashort;
            decimal max = num == 1 ? mllong : num == 2 ? dmalong : ametalong;
            // Clamps only when max is greater than min. With min 5 and max 60, a value of 3
            // becomes 5 and 75 becomes 60. An equal or inverted pair leaves the value unchanged.
            // Setting box.Value raises ValueChanged again, which re-enters here once and finds the
            // value in range.
            if (max > min && box.Value < min)
                box.Value = min;
            else if (max > min && box.Value > max)
                box.Value = max;
        }

        #endregion

        #region 保存按钮的单击事件
        /// <summary>
        /// 保存按钮的单击事件
        /// </summary>
        private void confirmBtu(object sender, EventArgs e)
        {
            // The save targets the cycle currently shown in the toolbar, not necessarily the one
            // passed to the constructor.
            CycleType ct = cycleToolBar.CycleType;

            NTDataCache.SetIndicatorParams(indicatorName, 1, ct, d1CNum.Value);
            NTDataCache.SetIndicatorParams(indicatorName, 2, ct, d2CNum.Value);
            NTDataCache.SetIndicatorParams(indicatorName, 3, ct, glaCNum.Value);
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container only on explicit disposal, then lets the base
        /// control release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
