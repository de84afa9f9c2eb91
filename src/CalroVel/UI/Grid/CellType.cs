/*
 * Grid cell kinds stored in a byte; None is zero and the default.
 */
namespace CalroVel.UI.Grid
{
	public enum CellType : byte
	{
		None,
		HeaderCell,
		ContentCell
	}
}
