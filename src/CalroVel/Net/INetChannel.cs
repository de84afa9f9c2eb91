/*
 * Holds host, port (kept as a string), proxy settings and a message mapper, and Send returns the
 * response for one request.
 */
namespace CalroVel.Net
{
	public interface INetChannel
	{
		string Host
		{
			get; set;
		}

		string Port
		{
			get; set;
		}

		ProxyInfo ProxyInfo
		{
			get;
			set;
		}

		IMessageMapper MessageMapper
		{
			get; set;
		}

		INetResponseMessage Send(INetRequestMessage message);
	}
}
