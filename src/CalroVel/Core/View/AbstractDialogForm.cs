/*
 * Provides a base for fixed-size dialog windows: its constructor sets a non-resizable single
 * border, hides the maximize and minimize boxes and the taskbar entry, and centers the dialog over
 * its parent.
 */
namespace CalroVel.Core.View
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AbstractDialogForm : AbstractBaseForm
    {
        private IContainer components;

        public AbstractDialogForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x158, 0xd3);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
