/*
 * Describes one grid column: its name, header text, width, position, sort settings, visibility and
 * styles. A cell resolves its column by matching its ColumnIndex against the grid's Columns. When
 * painting, CellForeColor is the text colour if the row sets none, and DefaultCellStyle supplies
 * alignment if the cell has no style of its own.
 */
namespace CalroVel.UI.Grid
{
    using System;
    using System.Drawing;

    public class Column : GridViewElement
    {
        private string name;
        private string headerText;
        private int width;
        private int index;
        /// <summary>
        /// New columns allow sorting, show changes and are visible by default.
        /// </summary>
        private bool allowSort = true;
        private SortMode sort;
        private GridViewCellStyle defaultCellStyle;
        private bool showChanged = true;
        /// <summary>
        /// Defaults to Color.Empty, which the cell painter treats as unset and skips in favour of
        /// the grid's default ForeColor.
        /// </summary>
        private Color cellForeColor;
        private bool visible = true;

        /// <summary>
        /// 本列文字颜色，行未设置颜色时使用
        /// </summary>
        public Color CellForeColor
        {
            get { return this.cellForeColor; }
            set { this.cellForeColor = value; }
        }

        public bool Visible
        {
            get { return this.visible; }
            set { this.visible = value; }
        }

        /// <summary>
        /// 表头样式，表格共用
        /// </summary>
        public GridViewCellStyle HeaderStyle
        {
            // Reads through GridView, so the column must be attached to a grid before this is
            // used.
            get { return GridView.DefaultHeaderCellStyle; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string HeaderText
        {
            get { return this.headerText; }
            set { this.headerText = value; }
        }

        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        public int Index
        {
            get { return this.index; }
            // Set only inside the library; CellCollection uses it as the cell's position when
            // looking up by column name.
            internal set { this.index = value; }
        }

        public bool AllowSort
        {
            get { return this.allowSort; }
            set { this.allowSort = value; }
        }

        public SortMode Sort
        {
            get { return this.sort; }
            set { this.sort = value; }
        }

        /// <summary>
        /// Null unless assigned, in which case cell painting takes alignment from the grid's
        /// default style.
        /// </summary>
        public GridViewCellStyle DefaultCellStyle
        {
            get { return this.defaultCellStyle; }
            set { this.defaultCellStyle = value; }
        }

        public bool ShowChanged
        {
            get { return this.showChanged; }
            set { this.showChanged = value; }
        }
    }
}
