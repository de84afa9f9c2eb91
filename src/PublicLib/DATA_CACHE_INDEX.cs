/*
 * Single cache index constant; MAIN_GRAPHIC_INDEX has the value 10.
 */
namespace PublicLib
{
	public enum DATA_CACHE_INDEX
	{
		MAIN_GRAPHIC_INDEX = 10
	}
}
