/*
 * Skin choices; Black is the only member and has the value zero.
 */
namespace CalroVel.UI
{
	public enum SkinStyle
	{
		Black
	}
}
