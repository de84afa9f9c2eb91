using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CalroVel.UI.Scroll;

namespace CalroVel.UI.Grid
{
    public partial class GridView
    {
        // Fields
        private IContainer components;
        private HorizontalScroll horizontalScroll;
        private VerticalScroll verticalScroll;
        private Panel panelHeader;
        private Panel panelContainer;

        //释放方法
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panelHeader = new Panel();
            panelContainer = new Panel();
            verticalScroll = new VerticalScroll();
            horizontalScroll = new HorizontalScroll();
            panelContainer.SuspendLayout();
            base.SuspendLayout();
            panelHeader.Dock = DockStyle.Top;
            panelContainer.Dock = DockStyle.Fill;
            panelContainer.BackColor = Color.Black;
            verticalScroll.Dock = DockStyle.Right;
            horizontalScroll.Dock = DockStyle.Bottom;
            panelHeader.Size = new Size(432, 20);
            panelContainer.Location = new Point(0, 24);
            panelContainer.Size = new Size(432, 350);
            verticalScroll.Location = new Point(0, 0);
            verticalScroll.Size = new Size(4, 16);
            verticalScroll.Visible = true;
            horizontalScroll.Location = new Point(0, 0);
            horizontalScroll.Size = new Size(16, 4);
            horizontalScroll.Visible = true;
            Controls.Add(panelContainer);
            Controls.Add(panelHeader);
            Controls.Add(verticalScroll);
            Controls.Add(horizontalScroll);
            panelContainer.ResumeLayout(false);
            Size = new Size(440, 366);
            ResumeLayout();
        }
    }
}
