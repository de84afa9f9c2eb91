/*
 * Groups appearance settings for cells and headers: colours, font, alignment, height and arrays of
 * colours and positions. When a cell is painted, the grid's DefaultCellStyle supplies the
 * background, selection, text and line colours. A cell's or column's own style is read only for
 * alignment, and only the cell's own style is read for the font. Unset colours are Color.Empty,
 * which the painter checks to decide when to fall back.
 */
namespace CalroVel.UI.Grid
{
    using System.Drawing;

    public class GridViewCellStyle
    {
        private GridViewContentAlignment alignment;
        private Font font;
        private Color backColor;
        private Color backColor1;
        private Color[] backColors;
        private float[] positions;
        private Color foreColor;
        private Color selectionBackColor;
        private Color selectionLineColor;
        private Color selectionForeColor;
        private Color valueChangedBackColor;
        private Color lineColor;
        private int height;

        /// <summary>
        /// 高度（表头样式用作表头高度）
        /// </summary>
        public int Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        public GridViewContentAlignment Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        public Font Font
        {
            get { return this.font; }
            set { this.font = value; }
        }

        public Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; }
        }

        public Color BackColor1
        {
            get { return this.backColor1; }
            set { this.backColor1 = value; }
        }

        public Color[] BackColors
        {
            get { return this.backColors; }
            set { this.backColors = value; }
        }

        public float[] Positions
        {
            get { return this.positions; }
            set { this.positions = value; }
        }

        public Color ForeColor
        {
            get { return this.foreColor; }
            set { this.foreColor = value; }
        }

        public Color SelectionBackColor
        {
            get { return this.selectionBackColor; }
            set { this.selectionBackColor = value; }
        }

        public Color SelectionLineColor
        {
            get { return this.selectionLineColor; }
            set { this.selectionLineColor = value; }
        }

        public Color SelectionForeColor
        {
            get { return this.selectionForeColor; }
            set { this.selectionForeColor = value; }
        }

        public Color ValueChangedBackColor
        {
            get { return this.valueChangedBackColor; }
            set { this.valueChangedBackColor = value; }
        }

        public Color LineColor
        {
            get { return this.lineColor; }
            set { this.lineColor = value; }
        }

        /// <summary>
        /// Copies only alignment, back colour, fore colour and font. Every other field keeps its
        /// default: Empty colours, null arrays and a height of 0.
        /// </summary>
        public GridViewCellStyle Clone()
        {
            GridViewCellStyle dvalue = new GridViewCellStyle();
            dvalue.Alignment = this.Alignment;
            dvalue.BackColor = this.BackColor;
            dvalue.ForeColor = this.ForeColor;
            // The Font reference is shared, not duplicated, so both styles point at the same Font
            // object.
            dvalue.Font = this.Font;
            return dvalue;
        }
    }
}
