using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.View.NTDialog;

namespace CalroVel.Engine.GoldTrade.View.NTControl.ConfigItemsControl
{
    /// <summary>
    /// 配置对话框中的行情文字页
    /// </summary>
    public class 行情文字Control : UserControl
    {
        public event ConfigDialog.UpdateConfigHandle UpdateConfigEvent;
    }
}
