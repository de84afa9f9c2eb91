/*
 * Pointer interaction states for a control; Normal is zero and the default.
 */
namespace CalroVel.UI
{
	public enum ControlState
	{
		Normal,
		Hover,
		Pressed,
		Leave
	}
}
