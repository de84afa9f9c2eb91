/*
 * Keeps a row's cells in an ordered list, looked up by position or by column name. Name lookup
 * asks the grid for the column and uses that column's Index as the list position, so cells must be
 * stored in column order.
 */
namespace CalroVel.UI.Grid
{
    using System;
    using System.Collections;

    public class CellCollection
    {
        private System.Collections.ArrayList cells;
        private GridView gridView;

        public CellCollection(GridView gridView)
        {
            this.cells = new System.Collections.ArrayList();
            this.gridView = gridView;
        }

        public int Count
        {
            get
            {
                return this.cells.Count;
            }
        }

        public Cell this[int index]
        {
            get
            {
                // An index outside the list makes ArrayList throw ArgumentOutOfRangeException.
                return (Cell)this.cells[index];
            }
        }

        public Cell this[string columnName]
        {
            get
            {
                // Returns null when there is no grid or when the name lookup yields no column.
                if (this.gridView == null)
                {
                    return null;
                }
                Column column = this.gridView.Columns[columnName];
                if (column != null)
                {
                    return (Cell)this.cells[column.Index];
                }
                return null;
            }
        }

        /// <summary>
        /// Appends the cell at the end, ignoring position, and returns the index ArrayList.Add gave
        /// it.
        /// </summary>
        internal int IndexOf(Cell cell, int position)
        {
            return this.cells.Add(cell);
        }

        internal void RemoveAt(int index)
        {
            this.cells.RemoveAt(index);
        }

        internal void ClearCells()
        {
            this.cells.Clear();
        }
    }
}
