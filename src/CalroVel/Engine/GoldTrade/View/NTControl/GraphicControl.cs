using System.Windows.Forms;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    /// <summary>
    /// 走势图控件
    /// </summary>
    public class GraphicControl : Control
    {
        public CycleType Cycle { get; private set; }

        public object IndicInfo { get; set; }

        public void FullInitKLine(CycleType cycle)
        {
            Cycle = cycle;
            Invalidate();
        }
    }
}
