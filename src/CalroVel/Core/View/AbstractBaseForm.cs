using System.Windows.Forms;

namespace CalroVel.Core.View
{
    /// <summary>
    /// 窗体基类
    /// </summary>
    public class AbstractBaseForm : Form
    {
    }
}
