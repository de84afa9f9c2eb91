namespace GraphicsLib
{
	public static class M14SGCVHKf1uT2hbzEe
	{
		public static bool i2jPEhWAuo(int value)
		{
			return false;
		}
	}
}
