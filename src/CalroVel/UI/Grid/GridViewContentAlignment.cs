/*
 * Cell content alignments stored as a byte, numbered from 0 (Left) to 11 (BottomRight).
 */
namespace CalroVel.UI.Grid
{
	public enum GridViewContentAlignment : byte
	{
		Left,
		Middle,
		Right,
		TopLeft,
		MiddleLeft,
		BottomLeft,
		TopCenter,
		MiddleCenter,
		BottomCenter,
		TopRight,
		MiddleRight,
		BottomRight
	}
}
