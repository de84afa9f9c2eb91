using System;
using System.Windows.Forms;
using CalroVel.UI;
using CalroVel.UI.Grid;

namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    public partial class 合约代码Control
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dgvInstListQuo = new GridView();
            this.ntMenuStrip = new NTContextMenuStrip();
            this.配置ToolStripMenuItem = new ToolStripMenuItem();
            this.tsmiHideColumn = new ToolStripMenuItem();
            this.contextMenuStrip1 = new NTContextMenuStrip();
            this.tmiZX = new ToolStripMenuItem();
            this.ntMenuStrip.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ntMenuStrip
            // 
            this.ntMenuStrip.Items.AddRange(new ToolStripItem[] { this.配置ToolStripMenuItem, this.tsmiHideColumn, this.tmiZX });
            this.ntMenuStrip.Name = "ntMenuStrip";
            // 
            // 配置ToolStripMenuItem
            // 
            this.配置ToolStripMenuItem.Name = "配置ToolStripMenuItem";
            this.配置ToolStripMenuItem.Text = "配置";
            this.配置ToolStripMenuItem.Click += new EventHandler(this.配置ToolStripMenuItem_Click);
            // 
            // tsmiHideColumn
            // 
            this.tsmiHideColumn.Name = "tsmiHideColumn";
            this.tsmiHideColumn.Text = "隐藏列";
            this.tsmiHideColumn.Click += new EventHandler(this.tsmiHideColumn_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // tmiZX
            // 
            this.tmiZX.Name = "tmiZX";
            this.tmiZX.Text = "自选";
            this.tmiZX.Click += new EventHandler(this.tmiZX_Click);
            // 
            // dgvInstListQuo
            // 
            this.dgvInstListQuo.Columns.Add("colMarketCode", "代码", 0, GridViewLevelAlignment.Near, 90);
            this.dgvInstListQuo.Columns.Add("colGoodsCode", "名称", 0, GridViewLevelAlignment.Near, 110);
            this.dgvInstListQuo.Columns.Add("colDelete", "", 0, GridViewLevelAlignment.Center, 40);
            this.dgvInstListQuo.ContextMenuStrip = this.ntMenuStrip;
            this.dgvInstListQuo.Dock = DockStyle.Fill;
            this.dgvInstListQuo.Name = "dgvInstListQuo";
            this.dgvInstListQuo.SelectedIndexChanged += new EventHandler(this.dgvInstListQuo_SelectedIndexChanged);
            this.dgvInstListQuo.MouseDown += new MouseEventHandler(this.dgvInstListQuo_MouseDown);
            this.dgvInstListQuo.MouseDoubleClick += new MouseEventHandler(this.dgvInstListQuo_MouseDoubleClick);
            this.dgvInstListQuo.ColumnWidthChanged += (nIndex, location) => this.GridView_ColumnWidthChanged(nIndex, location.X);
            // 
            // 合约代码Control
            // 
            this.Controls.Add(this.dgvInstListQuo);
            this.Name = "合约代码Control";
            this.ntMenuStrip.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
