/*
 * A request message exposes its encoded bytes through the FormateValue property.
 */
namespace CalroVel.Net
{
	public interface INetRequestMessage
	{
		byte[] FormateValue
		{
			get;
		}
	}
}
