/*
 * Button flags set as powers of two, so they combine; for example, SELECT|ZOOM gives 3.
 */
namespace GraphicsLib
{
	public enum ShowButton
	{
		SELECT = 1,
		ZOOM = 2,
		HELP = 4,
		EXCHANGE = 8,
		EDIT = 16,
		CLOSE = 32
	}
}
