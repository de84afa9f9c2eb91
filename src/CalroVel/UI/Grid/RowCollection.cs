using System;
using System.Collections;
using System.Collections.Generic;

namespace CalroVel.UI.Grid
{
	public class RowCollection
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
			return rows.Add(new Row());
		}
		public int Add(Row row)
		{
			return rows.Add(row);
		}

		public void Clear()
		{
			rows.Clear();
		}
		
		public void Remove(Column row)
		{
			rows.Remove(row);
		}
		
		public void RemoveAt(int index)
		{
			rows.RemoveAt(index);
		}
		/// <summary>
		/// Only Automatic mode reorders the rows; any other mode leaves them as they are.
		/// ArrayList.Sort is unstable, so rows with equal keys may swap places. Row Index values
		/// are not updated here.
		/// </summary>
		public void Sort(SortMode sort,int sortColumn)
		{
			if(sort==SortMode.Automatic)
			{
				rows.Sort(new RowCompare{ColumnIndex=sortColumn});
			}
		}

	}
}
