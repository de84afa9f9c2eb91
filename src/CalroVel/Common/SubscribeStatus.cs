/*
 * Two subscription states; DisSubscribe is zero, so an unset field reads as DisSubscribe.
 */
namespace CalroVel.Common
{
	public enum SubscribeStatus
	{
		DisSubscribe,
		Subscribe
	}
}
