/*
 * A grid row holding its cells, height (25 by default), selection flag and tag; Index stays -1
 * until it is set.
 */
using System;

namespace CalroVel.UI.Grid
{
	public partial class Row:GridViewElement
	{
		private CellCollection cells;
		int index=-1;
		int height=25;
		bool selected=false;
		object tag;
		int headerwidth;

		public CellCollection Cells {
			get { return cells; }
		}

		public int Height {
			get { return height; }
			set { height = value; }
		}
		public void SetValues(params object[] values)
		{
			if(GridView==null){return;}
			// Does nothing when the row has no grid, and values past the last column are dropped;
			// e.g., five values with three columns fill cells 0 to 2.
			for(int i=0;i<values.Length;i++)
			{
				if(i>GridView.Columns.Count-1){break;}
				this[i].Value=values[i];
			}
			
		}
		public bool Selected
		{
			get {return selected;}
			set {selected=value;}
		}
		public object Tag
		{
			get {return tag;}
			set {tag=value;}
		}
		public int Index
		{
			get {return index;}
			internal set {index=value;}
		}
	}
}
