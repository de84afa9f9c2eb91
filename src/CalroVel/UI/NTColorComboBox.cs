using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.UI
{
    /// <summary>
    /// 颜色下拉框：项为颜色或颜色名，每项画色块和名称
    /// </summary>
    public class NTColorComboBox : ComboBox
    {
        /// <summary>
        /// Owner-drawn, list-only combo box. Each item is drawn as a color swatch followed by its
        /// name.
        /// </summary>
        public NTColorComboBox()
        {
            // Without this style, giving BackColor an alpha below 255 throws ArgumentException.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Fixed-height owner drawing, so OnDrawItem paints every item.
            DrawMode = DrawMode.OwnerDrawFixed;
            // Only listed items can be chosen; there is no free-text entry.
            DropDownStyle = ComboBoxStyle.DropDownList;
            ShowColor = true;
        }

        /// <summary>
        /// 选中的颜色；设置一个不在列表中的颜色时插到最前
        /// </summary>
        public Color SelectedColor
        {
            get { return ToColor(SelectedItem); }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    // Compared by ARGB, so Color.Red matches FromArgb(255, 0, 0) although
                    // Color.Equals would not. Name items compare by their FromName color.
                    if (ToColor(Items[i]).ToArgb() == value.ToArgb())
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                // Inserting moves every existing item down by one index.
                Items.Insert(0, value);
                SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 是否画色块
        /// </summary>
        public bool ShowColor { get; set; }

        public Color NTBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public Color NTForeColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

        public Styles Style { get; set; }

        public Styles EditorStyle { get; set; }

        public ColorStyle ThemeStyle { get; set; }

        public Color StyleBackColor { get; set; }

        public Color StyleColor { get; set; }

        public Control IndicatorControl { get; set; }

        private static Color ToColor(object item)
        {
            if (item is Color)
            {
                return (Color)item;
            }
            // Null gives Color.Empty. Anything else goes through its string to Color.FromName.
            return item == null ? Color.Empty : Color.FromName(item.ToString());
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 when there is nothing to draw, but the background is still painted.
            if (e.Index < 0)
            {
                return;
            }
            object item = Items[e.Index];
            // With ShowColor false the swatch is zero wide, so text starts at X + 6.
            Rectangle swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, ShowColor ? 24 : 0, e.Bounds.Height - 4);
            if (ShowColor)
            {
                using (SolidBrush brush = new SolidBrush(ToColor(item)))
                {
                    e.Graphics.FillRectangle(brush, swatch);
                }
                e.Graphics.DrawRectangle(Pens.Gray, swatch);
            }
            // An unnamed Color shows its hex ARGB name, e.g. "ff123456".
            string text = item is Color ? ((Color)item).Name : item.ToString();
            TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(swatch.Right + 4, e.Bounds.Y, e.Bounds.Width - swatch.Right - 4, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
