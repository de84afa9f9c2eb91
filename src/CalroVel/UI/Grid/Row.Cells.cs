using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace CalroVel.UI.Grid
{
	public partial class Row : IEnumerable<Cell>
	{
		bool useHeaderStyle;
		bool canUserSelect = true;
		bool enabled = true;
		Color foreColor;
		Color selectionBackground;
		Color selectionForeground;
		Margin margin;

		public Row()
		{
			cells = new CellCollection(null);
		}

		/// <summary>
		/// A row of the grid with one empty cell per column.
		/// </summary>
		public Row(GridView gridView)
		{
			GridView = gridView;
			cells = new CellCollection(gridView);
			for (int i = 0; i < gridView.Columns.Count; i++)
			{
				cells.IndexOf(new Cell { GridView = gridView, ColumnIndex = i, OwnerRow = this }, i);
			}
		}

		/// <summary>
		/// A row holding the given values in column order; it joins a grid when added to its rows.
		/// </summary>
		public Row(object[] values) : this()
		{
			for (int i = 0; i < values.Length; i++)
			{
				cells.IndexOf(new Cell { Value = values[i], ColumnIndex = i, OwnerRow = this }, i);
			}
		}

		public Cell this[int index]
		{
			get { return cells[index]; }
		}

		public bool UseHeaderStyle
		{
			get { return useHeaderStyle; }
			set { useHeaderStyle = value; }
		}

		public bool CanUserSelect
		{
			get { return canUserSelect; }
			set { canUserSelect = value; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		/// <summary>
		/// 行文字颜色，未设置时用列和表格的颜色
		/// </summary>
		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		public Color Foreground
		{
			set { foreColor = value; }
		}

		/// <summary>
		/// 选中时的背景色和文字颜色，未设置时用表格的选中颜色
		/// </summary>
		public Color SelectionBackground
		{
			get { return selectionBackground; }
			set { selectionBackground = value; }
		}

		public Color SelectionForeground
		{
			get { return selectionForeground; }
			set { selectionForeground = value; }
		}

		public Color SelectionForeColor
		{
			set { selectionForeground = value; }
		}

		public Margin Margin
		{
			get { return margin; }
			set { margin = value; }
		}

		public bool Contains(Column column)
		{
			foreach (Cell cell in this)
			{
				if (cell.OwnerColumn == column)
				{
					return true;
				}
			}
			return false;
		}

		public void RemoveAt(int index)
		{
			cells.RemoveAt(index);
			for (int i = index; i < cells.Count; i++)
			{
				cells[i].ColumnIndex = i;
			}
		}

		/// <summary>
		/// Joins the row to a grid at a position: its cells take the grid's columns in order.
		/// </summary>
		internal void Bind(GridView gridView, int rowIndex)
		{
			GridView = gridView;
			Index = rowIndex;
			CellCollection bound = new CellCollection(gridView);
			for (int i = 0; i < cells.Count; i++)
			{
				Cell cell = cells[i];
				cell.GridView = gridView;
				cell.OwnerRow = this;
				bound.IndexOf(cell, i);
			}
			cells = bound;
		}

		public IEnumerator<Cell> GetEnumerator()
		{
			for (int i = 0; i < cells.Count; i++)
			{
				yield return cells[i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
