using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.UI
{
    /// <summary>
    /// 皮肤标签
    /// </summary>
    public class NTLabel : Label
    {
        /// <summary>
        /// Same value as ForeColor; reading or writing either changes both.
        /// </summary>
        public Color NTForeColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }
    }
}
