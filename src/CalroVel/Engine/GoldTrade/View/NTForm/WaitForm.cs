using System.Windows.Forms;

namespace CalroVel.Engine.GoldTrade.View.NTForm
{
    /// <summary>
    /// 等待条窗口
    /// </summary>
    public class WaitForm : Form
    {
    }
}
