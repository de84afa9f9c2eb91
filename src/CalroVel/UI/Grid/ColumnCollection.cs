using System.Collections;

namespace CalroVel.UI.Grid
{
	public class ColumnCollection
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
		/// Returns the first column whose name matches, or null when none does. A later column with
		/// a duplicate name cannot be reached by name.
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
			// Setting the owning grid here lets the column reach its GridView. Columns that enter
			// the list any other way keep whatever grid they already had.
			column.GridView=grid;
			return columns.Add(column);
		}
		
		public void Clear()
		{
			columns.Clear();
		}
		
		public void Remove(Column column)
		{
			columns.Remove(column);
		}
		public void Remove(string columnName)
		{
			// Only the first matching column is removed. The loop stops right after RemoveAt,
			// because that call shifts the later columns down.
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
		}
		
		public bool Contains(string columnName)
		{
			if(this[columnName]!=null){return true;}
			return false;
		}
	}
}
