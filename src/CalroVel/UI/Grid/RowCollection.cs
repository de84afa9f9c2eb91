using System;
using System.Collections;
using System.Collections.Generic;

namespace CalroVel.UI.Grid
{
	public class RowCollection : IEnumerable<Row>
	{
		GridView grid;
		ArrayList rows=new ArrayList();
		public RowCollection(GridView gridView)
		{
			grid=gridView;
		}
		public int Count
		{
			get{return rows.Count;}
		}
		public Row this[int index]
		{
			get{return (Row)rows[index];}
		}
		public int Add()
		{
			return Add(new Row(grid));
		}
		public int Add(Row row)
		{
			row.Bind(grid, rows.Count);
			return rows.Add(row);
		}

		public void Clear()
		{
			rows.Clear();
		}
		
		public void Remove(Row row)
		{
			rows.Remove(row);
			Reindex();
		}
		
		public void RemoveAt(int index)
		{
			rows.RemoveAt(index);
			Reindex();
		}
		/// <summary>
		/// Only Automatic mode reorders the rows; any other mode leaves them as they are.
		/// ArrayList.Sort is unstable, so rows with equal keys may swap places.
		/// </summary>
		public void Sort(SortMode sort,int sortColumn)
		{
			if(sort==SortMode.Automatic)
			{
				rows.Sort(new RowCompare{ColumnIndex=sortColumn});
				Reindex();
			}
		}

		private void Reindex()
		{
			for(int i=0;i<rows.Count;i++)
			{
				((Row)rows[i]).Index=i;
			}
		}

		public IEnumerator<Row> GetEnumerator()
		{
			foreach(Row row in rows)
			{
				yield return row;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

	}
}
