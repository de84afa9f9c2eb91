/*
 * Edits the settings of the DMI indicator for one chart cycle: two threshold values shown in
 * numeric boxes, four line colours, and buy/sell button colours. Stored values come from
 * Config.Indipara under the key "DMI" plus the cycle's integer value as text. They are reloaded
 * whenever the cycle combo box raises its change event or the relocation button is pressed. OK
 * checks the thresholds, writes a fresh parameter set for the selected cycle, raises
 * RefreshIndicatorConfig, and closes the parent form with DialogResult.OK; Cancel only sets
 * DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PublicLib.Global;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class DMI : UserControl
    {
        /// <summary>
        /// Signature of the refresh notice, which gets the cycle that was just saved and the
        /// indicator name "DMI".
        /// </summary>
        public delegate void ConfigRefresh(CycleType cycleType, string indicatorName);
        string IndicName;
        /// <summary>
        /// scale1 and scale2 mirror numUpDown1 and numUpDown2; scale3 and scale4 have no control
        /// here and are carried unchanged from the last load into the next save.
        /// </summary>
        decimal scale1;
        decimal scale2;
        decimal scale3;
        decimal scale4;
        private ConfigRefresh _refresh;
        /// <summary>
        /// Custom accessors keep all subscribers in _refresh, which OKbutton_Click invokes directly
        /// after saving.
        /// </summary>
        public event ConfigRefresh RefreshIndicatorConfig
        {
            add
            { _refresh = (ConfigRefresh)System.Delegate.Combine(_refresh, value); }
            remove
            { _refresh = (ConfigRefresh)System.Delegate.Remove(_refresh, value); }
        }
        private IContainer components;
        private CalroVel.UI.NTTabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Engine.GoldTrade.View.NTControl.NTQueryControl.QCoboBoxControl cycleCbo;
        private CalroVel.UI.NTNumericUpDown numUpDown1;
        private CalroVel.UI.NTButton NTBntRelocation;
        private CalroVel.UI.NTButton okbutton;
        private CalroVel.UI.NTNumericUpDown numUpDown2;
        private CalroVel.UI.NTButton cancelbutton;
        private CalroVel.UI.NTLabel oversoldLabel;
        private CalroVel.UI.NTLabel overboughtLabel;
        private CalroVel.UI.NTButton ntBuy;
        private CalroVel.UI.NTButton ntSell;
        private ColorDialog colorDialog;
        private CalroVel.UI.NTColorComboBox adxrCbo;
        private CalroVel.UI.NTColorComboBox adxCbo;
        private CalroVel.UI.NTLabel adxLabel;
        private CalroVel.UI.NTLabel adxrLabel;
        private CalroVel.UI.NTColorComboBox mdiCbo;
        private CalroVel.UI.NTLabel mdiLabel;
        private CalroVel.UI.NTColorComboBox pdiCbo;
        private CalroVel.UI.NTLabel pdiLabel;

        /// <summary>
        /// IndicName stays null here and init is never called, so the boxes keep their designer
        /// values and the buy/sell colours are looked up with a null name.
        /// </summary>
        public DMI()
        {
            InitializeComponent();
            this.initCtr();
            this.cycleCbo.ChangeCycleEvent += new CycleEvent(cycleCbo_ChangeCycleEvent);
        }

        /// <summary>
        /// IndicName must be set before initCtr, because initNUL passes it to BuySellFrontColor.
        /// </summary>
        public DMI(string _indiname, CycleType _cycletype)
        {
            InitializeComponent();
            this.IndicName = _indiname;
            int _cycle = Convert.CycleTypeToCycle(_cycletype);
            this.initCtr();
            this.cycleCbo.FormatingCycle(_cycle);
            // The handler is attached after FormatingCycle, so the cycle's saved values are loaded
            // here.
            this.cycleCbo.ChangeCycleEvent += new CycleEvent(cycleCbo_ChangeCycleEvent);
            this.init(_cycletype);
        }

        private void init(CycleType _type)
        {
            // A null result, meaning nothing is stored for this cycle, leaves the boxes and scale
            // fields holding whatever the previous cycle loaded.
            _indiParam param = Config.Indipara.GetIndi("DMI", Convert.CycleTypeToDBParaValue(_type));

            if (param == null)
            {
                return;
            }
            // Each value is read from the Hashtable by key; System.Convert.ToDecimal turns a
            // missing key's null into 0.
            scale1 = Convert.ToDecimal(param.Indilist["scale1"]);
            numUpDown1.Value = scale1;
            scale2 = Convert.ToDecimal(param.Indilist["scale2"]);
            numUpDown2.Value = scale2;
            scale3 = Convert.ToDecimal(param.Indilist["scale3"]);
            scale4 = Convert.ToDecimal(param.Indilist["scale4"]);
        }

        /// <summary>
        /// Same loading as the CycleType overload, but keyed from a raw cycle integer.
        /// </summary>
        private void init(int cycle)
        {
            string _cycletype = Convert.CycleToDBParaValue(cycle);
            _indiParam param = Config.Indipara.GetIndi("DMI", _cycletype);

            if (param == null)
            {
                return;
            }
            scale1 = Convert.ToDecimal(param.Indilist["scale1"]);
            numUpDown1.Value = scale1;
            scale2 = Convert.ToDecimal(param.Indilist["scale2"]);
            numUpDown2.Value = scale2;
            scale3 = Convert.ToDecimal(param.Indilist["scale3"]);
            scale4 = Convert.ToDecimal(param.Indilist["scale4"]);
        }
        private void initCtr()
        {
            // Colours are read once, with keys "1" to "4" and no cycle, so switching cycles leaves
            // these selections unchanged, yet OK saves them as Color1 to Color4 under whichever
            // cycle is selected.
            this.pdiCbo.SelectedIndex = Config.Indipara.GetColorIndex("DMI", "1");
            this.mdiCbo.SelectedIndex = Config.Indipara.GetColorIndex("DMI", "2");
            this.adxCbo.SelectedIndex = Config.Indipara.GetColorIndex("DMI", "3");
            this.adxrCbo.SelectedIndex = Config.Indipara.GetColorIndex("DMI", "4");
            initLineStyle();
            initNUL();
        }
        private bool CheckSetColor()
        {
            return false;
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            if (CheckSetColor())
            {
                MessageBoxExs.Show("当前的线型无法选择棒线，请修改线型");
                return;
            }
            // Requires numUpDown1 to be strictly below numUpDown2, for example 20 and 80; 80 and
            // 20, or 50 and 50, are rejected and nothing is saved.
            if (numUpDown1.Value >= numUpDown2.Value)
            {
                MessageBoxExs.Show("超买超卖区间设置不合理，请确认");
                return;
            }
            // Also requires numUpDown1 above 0 and numUpDown2 below 100, so 0 and 80 fails, as
            // does 20 and 100.
            if (numUpDown1.Value <= 0 || numUpDown2.Value >= 100)
            {
                MessageBoxExs.Show("超买超卖值设置不合理，请确认");
                return;
            }

            scale1 = numUpDown1.Value;
            scale2 = numUpDown2.Value;

            // The save key comes from the combo box's current cycle at the moment OK is pressed,
            // not from the cycle passed to the constructor.
            CycleType _type = cycleCbo.SelectCycleType;
            string _cycletype = Convert.CycleTypeToDBParaValue(_type);
            _indiParam ipara = new _indiParam();
            ipara.Cycletype = _cycletype;
            ipara.IndiName = "DMI";
            // A new Hashtable is built each time, so Add never meets a duplicate key, and the
            // stored entry is replaced by exactly these eight values.
            ipara.Indilist = new System.Collections.Hashtable();
            ipara.Indilist.Add("scale1", scale1.ToString());
            ipara.Indilist.Add("scale2", scale2.ToString());
            ipara.Indilist.Add("scale3", scale3.ToString());
            ipara.Indilist.Add("scale4", scale4.ToString());
            ipara.Indilist.Add("Color1", this.pdiCbo.SelectedIndex.ToString());
            ipara.Indilist.Add("Color2", this.mdiCbo.SelectedIndex.ToString());
            ipara.Indilist.Add("Color3", this.adxCbo.SelectedIndex.ToString());
            ipara.Indilist.Add("Color4", this.adxrCbo.SelectedIndex.ToString());
            Config.Indipara.SetIndi(ipara);
            // Listeners are told only after SetIndi has stored the values, so they can read the
            // new settings back for this cycle.
            if (this._refresh != null)
            {
                this._refresh(this.cycleCbo.SelectCycleType, "DMI");
            }


            // When the control is hosted outside a form, saving still happens but nothing is
            // closed.
            if (this.ParentForm != null)
            {
                this.ParentForm.DialogResult = DialogResult.OK;
            }
        }

        private void Cancelbutton_Click(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                this.ParentForm.DialogResult = DialogResult.Cancel;
            }
        }
        private void NTBntRelocation_Click(object sender, System.EventArgs e)
        {
            // The cycle is captured before CycleTypeChanged is called, and the values stored for
            // that captured cycle are reloaded, replacing unsaved edits in both numeric boxes;
            // colours are not reloaded.
            CycleType _type = cycleCbo.SelectCycleType;
            this.cycleCbo.CycleTypeChanged();
            init(Convert.CycleTypeToCycle(_type));
        }

        private void ntBuy_Click(object sender, System.EventArgs e)
        {
            // Reset restores the dialog's defaults each time, so the previous pick is not
            // preselected; cancelling leaves the button colour as it was.
            this.colorDialog.Reset();
            if (this.colorDialog.ShowDialog() == DialogResult.OK)
            {
                this.ntBuy.BackColor = this.colorDialog.Color;
                this.ntBuy.ForeColor = Control.DefaultForeColor;
            }
        }

        private void ntSell_Click(object sender, System.EventArgs e)
        {
            this.colorDialog.Reset();
            if (this.colorDialog.ShowDialog() == DialogResult.OK)
            {
                this.ntSell.BackColor = this.colorDialog.Color;
                this.ntSell.ForeColor = Control.DefaultForeColor;
            }
        }

        private void initLineStyle()
        {
            // DropDownList stops typed text, so each colour combo box changes only by choosing one
            // of its listed items.
            this.pdiCbo.NTBackColor = Color.FromArgb(30, 50, 50);
            this.pdiCbo.NTForeColor = Color.White;
            this.pdiCbo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.mdiCbo.NTBackColor = Color.FromArgb(30, 50, 50);
            this.mdiCbo.NTForeColor = Color.White;
            this.mdiCbo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.adxCbo.NTBackColor = Color.FromArgb(30, 50, 50);
            this.adxCbo.NTForeColor = Color.White;
            this.adxCbo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.adxrCbo.NTBackColor = Color.FromArgb(30, 50, 50);
            this.adxrCbo.NTForeColor = Color.White;
            this.adxrCbo.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        private void initNUL()
        {
            this.numUpDown1.UpDownNTBackColor = Color.FromArgb(30, 50, 50);
            this.numUpDown1.UpDownNTForeColor = StyleColor.NTLayoutForeColor;
            this.numUpDown1.NTNumTextBox.BackColor = Color.FromArgb(30, 50, 50);
            this.numUpDown1.NTNumTextBox.ForeColor = StyleColor.NTLayoutForeColor;
            this.numUpDown2.UpDownNTBackColor = Color.FromArgb(30, 50, 50);
            this.numUpDown2.UpDownNTForeColor = StyleColor.NTLayoutForeColor;
            this.numUpDown2.NTNumTextBox.BackColor = Color.FromArgb(30, 50, 50);
            this.numUpDown2.NTNumTextBox.ForeColor = StyleColor.NTLayoutForeColor;
            this.okbutton.NTForeColor = StyleColor.BtnMouseLeaveForeColor;
            this.okbutton.NTDownForeColor = StyleColor.BtnMouseDownForeColor;
            this.okbutton.NTMouseForeColor = StyleColor.BtnMouseEnterForeColor;
            this.okbutton.NTBackColor = StyleColor.BtnMouseLeaveBackColor;
            this.okbutton.NTDownBackColor = StyleColor.BtnMouseDownBackColor;
            this.okbutton.NTMouseBackColor = StyleColor.BtnMouseEnterBackColor;
            this.cancelbutton.NTForeColor = StyleColor.BtnMouseLeaveForeColor;
            this.cancelbutton.NTDownForeColor = StyleColor.BtnMouseDownForeColor;
            this.cancelbutton.NTMouseForeColor = StyleColor.BtnMouseEnterForeColor;
            this.cancelbutton.NTBackColor = StyleColor.BtnMouseLeaveBackColor;
            this.cancelbutton.NTDownBackColor = StyleColor.BtnMouseDownBackColor;
            this.cancelbutton.NTMouseBackColor = StyleColor.BtnMouseEnterBackColor;
            this.NTBntRelocation.NTForeColor = StyleColor.BtnMouseLeaveForeColor;
            this.NTBntRelocation.NTDownForeColor = StyleColor.BtnMouseDownForeColor;
            this.NTBntRelocation.NTMouseForeColor = StyleColor.BtnMouseEnterForeColor;
            this.NTBntRelocation.NTBackColor = StyleColor.BtnMouseLeaveBackColor;
            this.NTBntRelocation.NTDownBackColor = StyleColor.BtnMouseDownBackColor;
            this.NTBntRelocation.NTMouseBackColor = StyleColor.BtnMouseEnterBackColor;
            this.ntBuy.NTForeColor = StyleColor.BtnMouseLeaveForeColor;
            this.ntBuy.NTDownForeColor = StyleColor.BtnMouseDownForeColor;
            this.ntBuy.NTMouseForeColor = StyleColor.BtnMouseEnterForeColor;
            this.ntBuy.NTDownBackColor = StyleColor.BtnMouseDownForeColor;
            // The mouse-over background is a fixed colour rather than a StyleColor value, and no
            // resting back colour is set here because it is assigned from stored settings at the
            // end of this method.
            this.ntBuy.NTMouseBackColor = Color.FromArgb(55, 73, 77);
            this.ntSell.NTForeColor = StyleColor.BtnMouseLeaveForeColor;
            this.ntSell.NTDownForeColor = StyleColor.BtnMouseDownForeColor;
            this.ntSell.NTMouseForeColor = StyleColor.BtnMouseEnterForeColor;
            this.ntSell.NTDownBackColor = StyleColor.BtnMouseDownForeColor;
            this.ntSell.NTMouseBackColor = Color.FromArgb(55, 73, 77);
            this.tabControl1.NTBackColor = Color.FromArgb(25, 45, 45);
            this.tabControl1.NTBorderTabColor = Color.FromArgb(0, 100, 90);
            this.tabControl1.NTTextColor = Color.White;
            this.tabPage1.Text = "常规";
            this.tabPage1.BackColor = Color.FromArgb(25, 45, 45);
            this.tabPage2.Text = "颜色";
            this.tabPage2.BackColor = Color.FromArgb(25, 45, 45);
            this.colorDialog.Color = Color.FromArgb(0, 0, 255);
            this.pdiLabel.NTForeColor = StyleColor.NTLayoutForeColor;
            this.mdiLabel.NTForeColor = StyleColor.NTLayoutForeColor;
            this.adxLabel.NTForeColor = StyleColor.NTLayoutForeColor;
            this.adxrLabel.NTForeColor = StyleColor.NTLayoutForeColor;
            this.oversoldLabel.NTForeColor = StyleColor.NTLayoutForeColor;
            this.overboughtLabel.NTForeColor = StyleColor.NTLayoutForeColor;

            // The same buysell variable is passed by ref to both lookups, so the second call
            // starts from whatever the first left in it.
            BuySell buysell = BuySell.NTBuy;
            this.ntBuy.BackColor = Config.Indipara.BuySellFrontColor(this.IndicName, "1", ref buysell);
            this.ntBuy.ForeColor = Control.DefaultForeColor;
            this.ntSell.BackColor = Config.Indipara.BuySellFrontColor(this.IndicName, "2", ref buysell);
            this.ntSell.ForeColor = Control.DefaultForeColor;
        }

        #region CycleTypeEvent
        /// <summary>
        /// Loads the stored thresholds for the newly chosen cycle; colours are not reloaded.
        /// </summary>
        private void cycleCbo_ChangeCycleEvent(CycleType selectType)
        {
            init(selectType);
        }
        #endregion

        /// <summary>
        /// 周期与参数表键的换算（键是周期值的文本）；其余同 System.Convert
        /// </summary>
        private static class Convert
        {
            /// <summary>
            /// Inside DMI this class hides System.Convert, so every Convert call here uses these
            /// helpers; a cycle whose enum value is 5 reads and writes the key "5".
            /// </summary>
            public static int CycleTypeToCycle(CycleType cycle) { return (int)cycle; }
            public static string CycleTypeToDBParaValue(CycleType cycle) { return ((int)cycle).ToString(); }
            public static string CycleToDBParaValue(int cycle) { return cycle.ToString(); }
            public static decimal ToDecimal(object value) { return System.Convert.ToDecimal(value); }
        }

        /// <summary>
        /// Disposes the designer container's components only on an explicit dispose, then lets
        /// UserControl release the rest.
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
