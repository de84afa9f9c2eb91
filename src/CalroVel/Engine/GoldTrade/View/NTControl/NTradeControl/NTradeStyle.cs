/*
 * Gives the trade controls a named preset for their date style.
 */
namespace CalroVel.Engine.GoldTrade.View.NTControl.NTradeControl
{
    /// <summary>
    /// 交易控件的预设样式
    /// </summary>
    public static class NTradeStyle
    {
        public const Style DateStyle1 = Style.Style1;
    }
}
