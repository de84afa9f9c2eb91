/*
 * Keeps a grid's columns in insertion order, with each column's Index equal to its position. Add
 * stamps the owning grid and the next position, and every removal renumbers the columns that
 * remain. Name lookups scan in order and take the first match.
 */
using System.Collections;
using System.Collections.Generic;

namespace CalroVel.UI.Grid
{
	public class ColumnCollection : IEnumerable<Column>
	{
		GridView grid=null;
		ArrayList columns=new ArrayList();
		
		public ColumnCollection(GridView gridView)
		{
			grid=gridView;
		}
		public int Count
		{
			get{return columns.Count;}
		}
		public Column this[int index]
		{
			get{return (Column)columns[index];}
		}
		/// <summary>
		/// Returns null when no column has the name, which is what Contains(string) tests for.
		/// </summary>
		public Column this[string columnName]
		{
			get
			{
				for(int i=0;i<columns.Count;i++)
				{
					if(((Column)columns[i]).Name==columnName)
					{return (Column)columns[i];}
				}
				return null;
			}
		}
		
		public int Add(Column column)
		{
			column.GridView=grid;
			// Set before the list grows, so the count is the position the column will take; e.g.,
			// with three columns it gets Index 3, which ArrayList.Add also returns.
			column.Index=columns.Count;
			return columns.Add(column);
		}

		/// <summary>
		/// Adds a column by name and header text, with its sort mode, alignment and width.
		/// </summary>
		public int Add(string name, string headerText, int sort, GridViewLevelAlignment alignment, int width = 0)
		{
			Column column = new Column { Name = name, HeaderText = headerText, Sort = (SortMode)sort, Width = width };
			// Only Near gives left alignment; every other alignment value is centred.
			column.DefaultCellStyle = new GridViewCellStyle { Alignment = alignment == GridViewLevelAlignment.Near ? GridViewContentAlignment.MiddleLeft : GridViewContentAlignment.MiddleCenter };
			return Add(column);
		}

		public int IndexOf(object column)
		{
			return columns.IndexOf(column);
		}

		public bool Contains(Column column)
		{
			return columns.Contains(column);
		}

		public IEnumerator<Column> GetEnumerator()
		{
			foreach (Column column in columns)
			{
				yield return column;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private void Reindex()
		{
			for (int i = 0; i < columns.Count; i++)
			{
				((Column)columns[i]).Index = i;
			}
		}
		
		public void Clear()
		{
			columns.Clear();
		}
		
		public void Remove(Column column)
		{
			columns.Remove(column);
			Reindex();
		}
		/// <summary>
		/// Removes only the first column with that name; the break also stops the loop before Count
		/// shrinks under it.
		/// </summary>
		public void Remove(string columnName)
		{
			for(int i=0;i<this.Count;i++)
			{
				if(this[i].Name==columnName)
				{
					this.RemoveAt(i);
					break;
				}
			}
		}
		
		public void RemoveAt(int index)
		{
			columns.RemoveAt(index);
			Reindex();
		}
		
		public bool Contains(string columnName)
		{
			if(this[columnName]!=null){return true;}
			return false;
		}
	}
}
