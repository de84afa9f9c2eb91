/*
 * Lists view kinds; None is -1, so 首页 takes 0 and is also the default value.
 */
namespace CalroVel.Common
{
	public enum ViewType
	{
		None = -1,
		首页,
		行情列表,
		四图同列,
		九图同列,
		单品种K线,
		单品种分时线,
		成交明细
	}
}
