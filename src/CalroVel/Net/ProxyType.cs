/*
 * Proxy choices for a connection; NOPROXY is zero and the default value.
 */
namespace CalroVel.Net
{
	public enum ProxyType
	{
		NOPROXY,
		HTTP,
		SOCKS5,
		IEPROXY
	}
}
