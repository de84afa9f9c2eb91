/*
 * Column sort modes; None is zero, followed by Asc, Desc and Automatic.
 */
namespace CalroVel.UI.Grid
{
	public enum SortMode
	{
		None,
		Asc,
		Desc,
		Automatic
	}
}
