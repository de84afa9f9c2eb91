/*
 * A Panel whose constructor sets a transparent background color.
 */
using System.Windows.Forms;

namespace CalroVel.Engine.GoldTrade.Core
{
    /// <summary>
    /// 背景透明的面板
    /// </summary>
    public class TransparentPanel : Panel
    {
        public TransparentPanel()
        {
            BackColor = System.Drawing.Color.Transparent;
        }
    }
}
