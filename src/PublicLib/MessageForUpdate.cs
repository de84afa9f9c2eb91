/*
 * Update message that carries a byte data type, a code string and untyped data.
 */
namespace PublicLib
{
	public struct MessageForUpdate
	{
		public byte bDataType;
		public string sCode;
		public object Data;
	}
}
