using System;
using System.Drawing;
using System.Windows.Forms;
using CalroVel.UI;

namespace CalroVel.Engine.GoldTrade.View.NTControl.IndicatorConfig
{
    using CycleType = PublicLib.Struct.CycleType;

    public partial class DMA
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new NTTabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.cycleToolBar = new NTQueryControl.QCoboBoxControl();
            this.ntLabel1 = new NTLabel();
            this.d1CNum = new NTNumericUpDown();
            this.ntLabel2 = new NTLabel();
            this.d2CNum = new NTNumericUpDown();
            this.ntLabel3 = new NTLabel();
            this.glaCNum = new NTNumericUpDown();
            this.ntLabel4 = new NTLabel();
            this.ctrlColor1 = new NTColorComboBox();
            this.ntLabel5 = new NTLabel();
            this.ctrlColor2 = new NTColorComboBox();
            this.ntButton1 = new NTButton();
            this.ntButton2 = new NTButton();
            this.ntButton3 = new NTButton();
            this.ntButton4 = new NTButton();
            this.ntButton5 = new NTButton();
            this.colorDialog1 = new ColorDialog();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Size = new Size(300, 170);
            this.tabPage1.Text = "参数";
            this.tabPage2.Text = "颜色";
            // 
            // tabPage1: 周期和三个参数
            // 
            this.cycleToolBar.Location = new Point(10, 8);
            this.cycleToolBar.Size = new Size(120, 22);
            this.cycleToolBar.ChangeCycleEvent += new CycleEvent(this.ChangeCyc);
            Label[] labels = { this.ntLabel1, this.ntLabel2, this.ntLabel3 };
            NumericUpDown[] numbers = { this.d1CNum, this.d2CNum, this.glaCNum };
            string[] names = { "短期", "长期", "平均" };
            for (int i = 0; i < 3; i++)
            {
                labels[i].Location = new Point(10, 42 + i * 28);
                labels[i].Size = new Size(60, 20);
                labels[i].Text = names[i];
                numbers[i].Location = new Point(80, 40 + i * 28);
                numbers[i].Size = new Size(70, 22);
                numbers[i].Minimum = 1;
                numbers[i].Maximum = 1000;
                this.tabPage1.Controls.Add(labels[i]);
                this.tabPage1.Controls.Add(numbers[i]);
            }
            this.tabPage1.Controls.Add(this.cycleToolBar);
            this.d1CNum.ValueChanged += new EventHandler(this.d1CNum_ValueChanged);
            this.d2CNum.ValueChanged += new EventHandler(this.d2CNum_ValueChanged);
            this.glaCNum.ValueChanged += new EventHandler(this.glaCNum_ValueChanged);
            // 
            // tabPage2: DIF、DIFMA 的颜色
            // 
            this.ntLabel4.Location = new Point(10, 12);
            this.ntLabel4.Size = new Size(60, 20);
            this.ntLabel4.Text = "DIF";
            this.ctrlColor1.Items.AddRange(new object[] { Color.White, Color.Yellow, Color.Magenta, Color.Lime });
            this.ctrlColor1.Location = new Point(80, 10);
            this.ctrlColor1.Size = new Size(90, 22);
            this.ntLabel5.Location = new Point(10, 42);
            this.ntLabel5.Size = new Size(60, 20);
            this.ntLabel5.Text = "DIFMA";
            this.ctrlColor2.Items.AddRange(new object[] { Color.Yellow, Color.White, Color.Magenta, Color.Lime });
            this.ctrlColor2.Location = new Point(80, 40);
            this.ctrlColor2.Size = new Size(90, 22);
            this.tabPage2.Controls.Add(this.ntLabel4);
            this.tabPage2.Controls.Add(this.ctrlColor1);
            this.tabPage2.Controls.Add(this.ntLabel5);
            this.tabPage2.Controls.Add(this.ctrlColor2);
            // 
            // ntButton1 保存，ntButton2 确定
            // 
            this.ntButton1.Location = new Point(120, 178);
            this.ntButton1.Size = new Size(80, 26);
            this.ntButton1.Text = "保存";
            this.ntButton1.Click += new EventHandler(this.confirmBtu);
            this.ntButton1.Click += (sender, e) => this.cmdnext(this.cycleToolBar.CycleType);
            this.ntButton2.Location = new Point(210, 178);
            this.ntButton2.Size = new Size(80, 26);
            this.ntButton2.Text = "确定";
            this.ntButton2.Click += (sender, e) => this.OkCloseTodo();
            // 
            // DMA
            // 
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.ntButton1);
            this.Controls.Add(this.ntButton2);
            this.Name = "DMA";
            this.Size = new Size(300, 212);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
