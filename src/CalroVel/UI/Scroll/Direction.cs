/*
 * Scroll directions; LEFT and RIGHT alias Left and Right, so Up is 2.
 */
namespace CalroVel.UI.Scroll
{
	public enum Direction
	{
		Left,
		Right,
		LEFT = Left,
		RIGHT = Right,
		Up,
		Down,
		Horizontal,
		Vertical
	}
}
