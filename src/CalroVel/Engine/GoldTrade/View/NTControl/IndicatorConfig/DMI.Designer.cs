using System.Drawing;
using System.Windows.Forms;
using CalroVel.UI;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class DMI
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new NTTabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.cycleCbo = new NTQueryControl.QCoboBoxControl();
            this.oversoldLabel = new NTLabel();
            this.numUpDown1 = new NTNumericUpDown();
            this.overboughtLabel = new NTLabel();
            this.numUpDown2 = new NTNumericUpDown();
            this.pdiLabel = new NTLabel();
            this.pdiCbo = new NTColorComboBox();
            this.mdiLabel = new NTLabel();
            this.mdiCbo = new NTColorComboBox();
            this.adxLabel = new NTLabel();
            this.adxCbo = new NTColorComboBox();
            this.adxrLabel = new NTLabel();
            this.adxrCbo = new NTColorComboBox();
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
            this.tabPage1.Controls.Add(this.oversoldLabel);
            this.tabPage1.Controls.Add(this.numUpDown1);
            this.tabPage1.Controls.Add(this.overboughtLabel);
            this.tabPage1.Controls.Add(this.numUpDown2);
            this.cycleCbo.Location = new Point(10, 10);
            this.cycleCbo.Size = new Size(120, 22);
            this.oversoldLabel.Location = new Point(10, 45);
            this.oversoldLabel.Size = new Size(80, 20);
            this.oversoldLabel.Text = "超卖线";
            this.numUpDown1.Location = new Point(100, 43);
            this.numUpDown1.Size = new Size(70, 22);
            this.numUpDown1.Maximum = 100;
            this.numUpDown1.Value = 20;
            this.overboughtLabel.Location = new Point(10, 75);
            this.overboughtLabel.Size = new Size(80, 20);
            this.overboughtLabel.Text = "超买线";
            this.numUpDown2.Location = new Point(100, 73);
            this.numUpDown2.Size = new Size(70, 22);
            this.numUpDown2.Maximum = 100;
            this.numUpDown2.Value = 80;
            // 
            // tabPage2: 四条线和买卖信号的颜色
            // 
            Label[] labels = { this.pdiLabel, this.mdiLabel, this.adxLabel, this.adxrLabel };
            NTColorComboBox[] combos = { this.pdiCbo, this.mdiCbo, this.adxCbo, this.adxrCbo };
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
