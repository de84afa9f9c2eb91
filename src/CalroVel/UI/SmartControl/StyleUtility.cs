using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.UI.SmartControl
{
    /// <summary>
    /// 配置面板的配色：深色底、白字，后加入的子控件也套用
    /// </summary>
    public static class StyleUtility
    {
        public static void LoadStyles(Control control)
        {
            control.BackColor = Color.FromArgb(25, 45, 45);
            control.ForeColor = Color.White;
            // Recurses so nested children get the colors too.
            foreach (Control child in control.Controls)
                LoadStyles(child);
        }

        public static void SetThemeChangeNotification(Control control)
        {
            // Each call adds another handler; added controls and their children are restyled.
            control.ControlAdded += (sender, e) => LoadStyles(e.Control);
        }
    }
}
