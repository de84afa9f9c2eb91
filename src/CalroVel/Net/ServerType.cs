/*
 * Server kinds numbered from 1 to 3, so zero matches no member.
 */
namespace CalroVel.Net
{
	public enum ServerType
	{
		EXCHANGE_SERVER = 1,
		GOLDMARKET_SERVER,
		UPDATE_SERVER
	}
}
