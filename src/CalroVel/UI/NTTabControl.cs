using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.UI
{
    /// <summary>
    /// 皮肤页签：页签用 NT 颜色绘制
    /// </summary>
    public class NTTabControl : TabControl
    {
        public NTTabControl()
        {
            // Owner drawing makes OnDrawItem paint every tab.
            DrawMode = TabDrawMode.OwnerDrawFixed;
            NTBackColor = SystemColors.Control;
            NTBorderTabColor = SystemColors.ControlDark;
            NTTextColor = SystemColors.ControlText;
        }

        public Color NTBackColor { get; set; }

        public Color NTBorderTabColor { get; set; }

        public Color NTTextColor { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle rect = GetTabRect(e.Index);
            // The selected tab is filled with the border color so it stands apart from the others.
            using (SolidBrush back = new SolidBrush(e.Index == SelectedIndex ? NTBorderTabColor : NTBackColor))
            {
                e.Graphics.FillRectangle(back, rect);
            }
            using (Pen border = new Pen(NTBorderTabColor))
            {
                // Width - 1 and Height - 1 keep the one-pixel border inside the tab rectangle.
                e.Graphics.DrawRectangle(border, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, rect, NTTextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
