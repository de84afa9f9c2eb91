/*
 * Orders two rows by their cells at ColumnIndex, choosing the comparison from the data type of the
 * first row's cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalroVel.UI.Grid
{
	public class RowCompare : IComparer
	{
		int columnIndex=0;
		public int ColumnIndex
		{
			get {return columnIndex;}
			set {columnIndex=value;}
		}
		#region IComparer Members

		public int Compare(object x, object y)
		{
			Row rowx=(Row)x;
			Row rowy=(Row)y;
			
			switch(rowx[ColumnIndex].DataType)
			{
				case CellDataType.CHAR:
				case CellDataType.STRING:
				case CellDataType.DATE:
				// Dates are compared as text, so their order follows their string form, not their
				// calendar value.
				return rowx[ColumnIndex].Value.ToString().CompareTo(rowy[ColumnIndex].Value.ToString());
				case CellDataType.BOOLEAN:
				// false sorts before true.
				return ((bool)rowx[ColumnIndex].Value).CompareTo((bool)rowy[ColumnIndex].Value);
				case CellDataType.DECIMAL:
				return ((decimal)rowx[ColumnIndex].Value).CompareTo((decimal)rowy[ColumnIndex].Value);
				default:
				return rowx[ColumnIndex].Value.ToString().CompareTo(rowy[ColumnIndex].Value.ToString());
			}
		}

		#endregion
	}
}
