using System.Windows.Forms;
using CalroVel.Engine.GoldTrade.View.NTDialog;

namespace CalroVel.Engine.GoldTrade.View.NTControl.ConfigItemsControl
{
    /// <summary>
    /// 配置对话框中的字段配置页
    /// </summary>
    public class 字段配置Control : UserControl
    {
        public event ConfigDialog.UpdateConfigHandle UpdateConfigEvent;
    }
}
