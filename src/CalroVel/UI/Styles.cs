/*
 * Named control styles; None is zero and the default, the others follow in order.
 */
namespace CalroVel.UI
{
	public enum Styles
	{
		None,
		LightGrey,
		Orange,
		Trade,
		LoginButton,
		Proxy,
		Style2,
		Both,
		Flat,
		OBV
	}
}
