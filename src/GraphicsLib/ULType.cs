/*
 * Kinds of user line; None is zero and the others are numbered 1 to 8.
 */
namespace GraphicsLib
{
	public enum ULType
	{
		None,
		XianDuan,
		SheXian,
		ZhiXian,
		GoldenLines,
		PinXingZhiXian,
		JuXinKuang,
		Fibonacci,
		Percent
	}
}
