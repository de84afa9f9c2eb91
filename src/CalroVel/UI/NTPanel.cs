using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.UI
{
    /// <summary>
    /// 皮肤面板；HoverState 和 GoldenHoverImage 由使用者维护
    /// </summary>
    public class NTPanel : Panel
    {
        public int HoverState { get; set; }

        public Image GoldenHoverImage { get; set; }
    }

    /// <summary>
    /// Empty subclasses; each behaves exactly like its WinForms base.
    /// </summary>
    public class NTPictureBox : PictureBox
    {
    }

    public class NTComboBox : ComboBox
    {
    }

    public class NTContextMenuStrip : ContextMenuStrip
    {
    }
}
