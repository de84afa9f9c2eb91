using System.Drawing;
using System.Windows.Forms;
using CalroVel.UI;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class DMI
    {
        public delegate void ConfigRefresh(CycleType cycleType, string indicatorName);

        /// <summary>
        /// 周期与参数表键的换算（键是周期值的文本）；其余同 System.Convert
        /// </summary>
        private static class Convert
        {
            public static int CycleTypeToCycle(CycleType cycle) { return (int)cycle; }
            public static string CycleTypeToDBParaValue(CycleType cycle) { return ((int)cycle).ToString(); }
            public static string CycleToDBParaValue(int cycle) { return cycle.ToString(); }
            public static decimal ToDecimal(object value) { return System.Convert.ToDecimal(value); }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new NTTabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.cycleCbo = new NTQueryControl.QCoboBoxControl();
            this.whnuberlabel = new NTLabel();
            this.numUpDown1 = new NTNumericUpDown();
            this.dsInxelabel = new NTLabel();
            this.numUpDown2 = new NTNumericUpDown();
            this.TOP2803 = new NTLabel();
            this.TOP2803Cbo = new NTColorComboBox();
            this.MRNM = new NTLabel();
            this.MRNMCbo = new NTColorComboBox();
            this.TOPNN = new NTLabel();
            this.TOPNNCbo = new NTColorComboBox();
            this.BETWEE = new NTLabel();
            this.betweeCbo = new NTColorComboBox();
            this.ntBuy = new NTButton();
            this.ntSell = new NTButton();
            this.NTBntRelocation = new NTButton();
            this.okbutton = new NTButton();
            this.cancelbutton = new NTButton();
            this.colorDialog = new ColorDialog();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Size = new Size(300, 170);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cycleCbo);
            this.tabPage1.Controls.Add(this.whnuberlabel);
            this.tabPage1.Controls.Add(this.numUpDown1);
            this.tabPage1.Controls.Add(this.dsInxelabel);
            this.tabPage1.Controls.Add(this.numUpDown2);
            this.cycleCbo.Location = new Point(10, 10);
            this.cycleCbo.Size = new Size(120, 22);
            this.whnuberlabel.Location = new Point(10, 45);
            this.whnuberlabel.Size = new Size(80, 20);
            this.whnuberlabel.Text = "超卖线";
            this.numUpDown1.Location = new Point(100, 43);
            this.numUpDown1.Size = new Size(70, 22);
            this.numUpDown1.Maximum = 100;
            this.numUpDown1.Value = 20;
            this.dsInxelabel.Location = new Point(10, 75);
            this.dsInxelabel.Size = new Size(80, 20);
            this.dsInxelabel.Text = "超买线";
            this.numUpDown2.Location = new Point(100, 73);
            this.numUpDown2.Size = new Size(70, 22);
            this.numUpDown2.Maximum = 100;
            this.numUpDown2.Value = 80;
            // 
            // tabPage2: 四条线和买卖信号的颜色
            // 
            Label[] labels = { this.TOP2803, this.MRNM, this.TOPNN, this.BETWEE };
            NTColorComboBox[] combos = { this.TOP2803Cbo, this.MRNMCbo, this.TOPNNCbo, this.betweeCbo };
            string[] names = { "PDI", "MDI", "ADX", "ADXR" };
            for (int i = 0; i < 4; i++)
            {
                labels[i].Location = new Point(10, 10 + i * 26);
                labels[i].Size = new Size(60, 20);
                labels[i].Text = names[i];
                combos[i].Items.AddRange(new object[] { Color.White, Color.Yellow, Color.Magenta, Color.Lime, Color.Cyan, Color.Red });
                combos[i].Location = new Point(80, 8 + i * 26);
                combos[i].Size = new Size(90, 22);
                this.tabPage2.Controls.Add(labels[i]);
                this.tabPage2.Controls.Add(combos[i]);
            }
            this.ntBuy.Location = new Point(190, 8);
            this.ntBuy.Size = new Size(80, 24);
            this.ntBuy.Text = "买";
            this.ntBuy.Click += new System.EventHandler(this.ntBuy_Click);
            this.ntSell.Location = new Point(190, 40);
            this.ntSell.Size = new Size(80, 24);
            this.ntSell.Text = "卖";
            this.ntSell.Click += new System.EventHandler(this.ntSell_Click);
            this.tabPage2.Controls.Add(this.ntBuy);
            this.tabPage2.Controls.Add(this.ntSell);
            // 
            // buttons
            // 
            this.NTBntRelocation.Location = new Point(10, 178);
            this.NTBntRelocation.Size = new Size(80, 26);
            this.NTBntRelocation.Text = "恢复";
            this.NTBntRelocation.Click += new System.EventHandler(this.NTBntRelocation_Click);
            this.okbutton.Location = new Point(120, 178);
            this.okbutton.Size = new Size(80, 26);
            this.okbutton.Text = "确定";
            this.okbutton.Click += new System.EventHandler(this.OKbutton_Click);
            this.cancelbutton.Location = new Point(210, 178);
            this.cancelbutton.Size = new Size(80, 26);
            this.cancelbutton.Text = "取消";
            this.cancelbutton.Click += new System.EventHandler(this.Cancelbutton_Click);
            // 
            // DMI
            // 
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.NTBntRelocation);
            this.Controls.Add(this.okbutton);
            this.Controls.Add(this.cancelbutton);
            this.Name = "DMI";
            this.Size = new Size(300, 212);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
