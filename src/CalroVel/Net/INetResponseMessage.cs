/*
 * A response message fills itself from the raw bytes passed to Parse.
 */
namespace CalroVel.Net
{
	public interface INetResponseMessage
	{
		void Parse(byte[] m);
	}
}
