/*
 * Single-member enum; normal has the value zero and is the default.
 */
namespace PublicLib
{
	public enum Formular_Kind
	{
		normal
	}
}
