/*
 * Wraps the K-line chart control so callers can read or replace its indicator through one property
 * and rebuild the chart for a new cycle with one call.
 */
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    /// <summary>
    /// 走势图控件：K线图，按周期整体初始化，指标可在两图间共用
    /// </summary>
    public class GraphicControl : GraphicsLib.KlineControl
    {
        /// <summary>
        /// 图表的指标
        /// </summary>
        public string IndicInfo
        {
            get { return GetIndiName(); }
            set { SetIndic(value); }
        }

        /// <summary>
        /// 按周期重建窗格并重新加载
        /// </summary>
        public void FullInitKLine(CycleType cycle)
        {
            ChangeCycle(cycle);
        }
    }
}
