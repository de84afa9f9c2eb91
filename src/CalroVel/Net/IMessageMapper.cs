/*
 * Builds the response object for a given request from the raw response bytes.
 */
namespace CalroVel.Net
{
	public interface IMessageMapper
	{
		INetResponseMessage getResponseMessage(INetRequestMessage request, byte[] rspMsg);
	}
}
