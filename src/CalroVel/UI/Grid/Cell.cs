namespace CalroVel.UI.Grid
{
    public class Cell : GridViewElement
    {
        private string text;
        /// <summary>
        /// A new cell starts with TextChanged set to true, and setting Text does not change this
        /// flag, so callers must clear or set it themselves.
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

        /// <summary>
        /// DisplayText is kept separately from Text, and nothing here keeps the two in step.
        /// </summary>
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

        /// <summary>
        /// Style is null unless it is assigned, and the column's DefaultCellStyle is not applied
        /// here.
        /// </summary>
        public GridViewCellStyle Style
        {
            get { return this.style; }
            set { this.style = value; }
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
