using System;
using System.Drawing;
using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.Model;
using CalroVel.UI;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    public partial class MovingAverageConfig
    {
        private NTButton btnSave;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControlConfig = new NTTabControl();
            this.tabPageParams = new TabPage();
            this.tabPageSignals = new TabPage();
            this.cycleCombo = new NTQueryControl.QCoboBoxControl();
            this.lblBasicParams = new NTLabel();
            this.label1 = new NTLabel();
            this.label2 = new NTLabel();
            this.label3 = new NTLabel();
            this.label4 = new NTLabel();
            this.label5 = new NTLabel();
            this.label6 = new NTLabel();
            this.label7 = new NTLabel();
            this.label8 = new NTLabel();
            this.label9 = new NTLabel();
            this.label10 = new NTLabel();
            this.label11 = new NTLabel();
            this.numFastShort = new NTNumericUpDown();
            this.numFastLong = new NTNumericUpDown();
            this.numMidShort = new NTNumericUpDown();
            this.numMidLong = new NTNumericUpDown();
            this.numSlowShort = new NTNumericUpDown();
            this.numSlowLong = new NTNumericUpDown();
            this.btnEightRules = new NTButton();
            this.btnBreakReversal = new NTButton();
            this.button1 = new NTButton();
            this.button2 = new NTButton();
            this.button3 = new NTButton();
            this.btnSave = new NTButton();
            this.colorDialog = new ColorDialog();
            this.cmbLongBuyColor = new NTColorComboBox();
            this.cmbLongShortColor = new NTColorComboBox();
            this.cmbReversalBuyColor = new NTColorComboBox();
            this.cmbReversalShortColor = new NTColorComboBox();
            this.cmbTrendRestartColor = new NTColorComboBox();
            this.cmbTrendHoldColor = new NTColorComboBox();
            this.tabControlConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlConfig
            // 
            this.tabControlConfig.Controls.Add(this.tabPageParams);
            this.tabControlConfig.Controls.Add(this.tabPageSignals);
            this.tabControlConfig.Location = new Point(0, 0);
            this.tabControlConfig.Size = new Size(340, 200);
            this.tabPageParams.Text = "参数";
            this.tabPageSignals.Text = "信号";
            // 
            // tabPageParams: 周期，快、中、慢三对均线周期，各有重置按钮
            // 
            this.cycleCombo.Location = new Point(10, 6);
            this.cycleCombo.Size = new Size(100, 22);
            this.lblBasicParams.Location = new Point(120, 8);
            this.lblBasicParams.Size = new Size(80, 20);
            this.btnEightRules.Location = new Point(200, 4);
            this.btnEightRules.Size = new Size(60, 24);
            this.btnBreakReversal.Location = new Point(264, 4);
            this.btnBreakReversal.Size = new Size(60, 24);
            Label[] rowLabels = { this.label1, this.label6, this.label7 };
            string[] rowNames = { "快线", "中线", "慢线" };
            NumericUpDown[,] numbers = { { this.numFastShort, this.numFastLong }, { this.numMidShort, this.numMidLong }, { this.numSlowShort, this.numSlowLong } };
            Button[] resets = { this.button1, this.button2, this.button3 };
            for (int i = 0; i < 3; i++)
            {
                rowLabels[i].Location = new Point(10, 42 + i * 30);
                rowLabels[i].Size = new Size(50, 20);
                rowLabels[i].Text = rowNames[i];
                for (int j = 0; j < 2; j++)
                {
                    numbers[i, j].Location = new Point(70 + j * 80, 40 + i * 30);
                    numbers[i, j].Size = new Size(70, 22);
                    numbers[i, j].Minimum = 1;
                    numbers[i, j].Maximum = 1000;
                    this.tabPageParams.Controls.Add(numbers[i, j]);
                }
                resets[i].Location = new Point(240, 39 + i * 30);
                resets[i].Size = new Size(60, 24);
                resets[i].Text = "重置";
                this.tabPageParams.Controls.Add(rowLabels[i]);
                this.tabPageParams.Controls.Add(resets[i]);
            }
            this.button1.Click += new EventHandler(this.ResetFastParams);
            this.button2.Click += new EventHandler(this.ResetMidParams);
            this.button3.Click += new EventHandler(this.ResetSlowParams);
            this.tabPageParams.Controls.Add(this.cycleCombo);
            this.tabPageParams.Controls.Add(this.lblBasicParams);
            this.tabPageParams.Controls.Add(this.btnEightRules);
            this.tabPageParams.Controls.Add(this.btnBreakReversal);
            // 
            // tabPageSignals: 六种信号的颜色
            // 
            Label[] signalLabels = { this.label2, this.label3, this.label4, this.label5, this.label8, this.label9 };
            NTColorComboBox[] combos = { this.cmbLongBuyColor, this.cmbLongShortColor, this.cmbReversalBuyColor, this.cmbReversalShortColor, this.cmbTrendRestartColor, this.cmbTrendHoldColor };
            for (int i = 0; i < 6; i++)
            {
                signalLabels[i].Location = new Point(10, 10 + i * 26);
                signalLabels[i].Size = new Size(120, 20);
                signalLabels[i].Text = GlobalInfoProvider.Signals[i];
                combos[i].Location = new Point(140, 8 + i * 26);
                combos[i].Size = new Size(100, 22);
                combos[i].ShowColor = false;
                this.tabPageSignals.Controls.Add(signalLabels[i]);
                this.tabPageSignals.Controls.Add(combos[i]);
            }
            this.label10.Visible = false;
            this.label11.Visible = false;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(250, 206);
            this.btnSave.Size = new Size(80, 26);
            this.btnSave.Text = "确定";
            this.btnSave.Click += new EventHandler(this.SaveParams);
            // 
            // MovingAverageConfig
            // 
            this.Controls.Add(this.tabControlConfig);
            this.Controls.Add(this.btnSave);
            this.Name = "MovingAverageConfig";
            this.Size = new Size(340, 240);
            this.tabControlConfig.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
