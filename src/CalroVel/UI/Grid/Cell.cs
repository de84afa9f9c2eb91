/*
 * Holds one grid cell's value, text, position and style, and paints it. The cell finds its column
 * through the shared GridView by its ColumnIndex, and its row through OwnerRow; painting needs the
 * grid, the row and a column at that index to be set. For alignment, painting falls back from the
 * cell's style to the column's default style, then to the grid's default style. For text colour,
 * it falls back from the row to the column, then to the grid's default style.
 */
using System;
using System.Drawing;

namespace CalroVel.UI.Grid
{
    public class Cell : GridViewElement
    {
        private object value;
        private object tag;
        private string text;
        /// <summary>
        /// Starts true, so a newly created cell reads as changed.
        /// </summary>
        private bool textChanged = true;
        private string displayText;
        private int rowIndex;
        private int columnIndex;
        private GridViewCellStyle style;
        private CellType cellType;

        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        public bool TextChanged
        {
            get { return this.textChanged; }
            set { this.textChanged = value; }
        }

        public string DisplayText
        {
            get { return this.displayText; }
            set { this.displayText = value; }
        }

        public int RowIndex
        {
            get { return this.rowIndex; }
            internal set { this.rowIndex = value; }
        }

        public int ColumnIndex
        {
            get { return this.columnIndex; }
            internal set { this.columnIndex = value; }
        }

        public GridViewCellStyle Style
        {
            get { return this.style; }
            set { this.style = value; }
        }

        public object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }

        /// <summary>
        /// The row the cell belongs to.
        /// </summary>
        internal Row OwnerRow { get; set; }

        /// <summary>
        /// The grid's column at the cell's position, or null past the last column.
        /// </summary>
        public Column OwnerColumn
        {
            get
            {
                // Also null when the cell is not attached to a grid or its index is negative.
                if (GridView == null || columnIndex < 0 || columnIndex >= GridView.Columns.Count)
                {
                    return null;
                }
                return GridView.Columns[columnIndex];
            }
        }

        /// <summary>
        /// A cell shows while its column does.
        /// </summary>
        public bool Visible
        {
            // A cell with no resolvable column counts as visible.
            get { return OwnerColumn == null || OwnerColumn.Visible; }
        }

        /// <summary>
        /// The type of the value, which decides how rows sort by this cell.
        /// </summary>
        public CellDataType DataType
        {
            get
            {
                // Checked in this order; any other value, including null, int or double, falls
                // through to STRING, so an int of 5 sorts as text.
                if (value is char) return CellDataType.CHAR;
                if (value is DateTime) return CellDataType.DATE;
                if (value is bool) return CellDataType.BOOLEAN;
                if (value is decimal) return CellDataType.DECIMAL;
                return CellDataType.STRING;
            }
        }

        /// <summary>
        /// Paints the cell into its rectangle: background, the value's text in the column's
        /// alignment and the row's colours, then the grid lines.
        /// </summary>
        internal void vxal98kQFH(Graphics g, RectangleF rect)
        {
            GridView grid = GridView;
            GridViewCellStyle cellStyle = grid.DefaultCellStyle;
            Row row = OwnerRow;
            // A row counts as selected only when selection lines are shown and its index equals
            // the grid's SelectedIndex.
            bool selected = grid.ShowSelectionLine && row.Index == grid.SelectedIndex;
            // Selected rows use their own selection background if set, else the default style's
            // SelectionBackColor; unselected rows always take the default BackColor.
            Color back = selected ? (row.SelectionBackground.IsEmpty ? cellStyle.SelectionBackColor : row.SelectionBackground) : cellStyle.BackColor;
            Color fore = !row.ForeColor.IsEmpty ? row.ForeColor : !OwnerColumn.CellForeColor.IsEmpty ? OwnerColumn.CellForeColor : cellStyle.ForeColor;
            // Only the row's own selection foreground overrides the text colour; the style's
            // SelectionForeColor is not consulted here.
            if (selected && !row.SelectionForeground.IsEmpty)
            {
                fore = row.SelectionForeground;
            }
            using (SolidBrush brush = new SolidBrush(back))
            {
                g.FillRectangle(brush, rect);
            }
            GridViewContentAlignment alignment = (style ?? OwnerColumn.DefaultCellStyle ?? cellStyle).Alignment;
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
            // Any alignment whose enum name ends with Left maps to Near and any ending with Right
            // maps to Far; all others are centred.
            format.Alignment = alignment == GridViewContentAlignment.Left || alignment.ToString().EndsWith("Left") ? StringAlignment.Near
                : alignment == GridViewContentAlignment.Right || alignment.ToString().EndsWith("Right") ? StringAlignment.Far : StringAlignment.Center;
            // The text area is inset by the row's margin, e.g. a width of 100 with left margin 2
            // and right margin 3 leaves 95.
            RectangleF textRect = new RectangleF(rect.X + row.Margin.Left, rect.Y + row.Margin.Top, rect.Width - row.Margin.Left - row.Margin.Right, rect.Height - row.Margin.Top - row.Margin.Bottom);
            using (SolidBrush brush = new SolidBrush(fore))
            {
                // Convert.ToString turns a null value into an empty string, so nothing is drawn.
                // The font comes from the cell's style or the grid's default style, then the
                // grid's font; the column's style is not used.
                g.DrawString(Convert.ToString(value), (style ?? cellStyle).Font ?? grid.Font, brush, textRect, format);
            }
            using (Pen pen = new Pen(cellStyle.LineColor))
            {
                if (grid.ShowHorizontalLine)
                {
                    // Lines sit one pixel inside the bottom and right edges so they stay within
                    // the cell's rectangle.
                    g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
                }
                if (grid.ShowVerticalLine)
                {
                    g.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom);
                }
            }
        }

        internal CellType GetCellType()
        {
            return this.cellType;
        }

        internal void SetCellType(CellType value)
        {
            this.cellType = value;
        }
    }
}
