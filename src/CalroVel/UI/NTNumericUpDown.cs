using System.Drawing;
using System.Windows.Forms;

namespace CalroVel.UI
{
    /// <summary>
    /// 数字框：可隐藏增减按钮，可设置按钮和文本框的颜色
    /// </summary>
    public class NTNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// 内部文本框
        /// </summary>
        public TextBox NTNumTextBox
        {
            get
            {
                // Finds the first TextBox child; null when there is none.
                foreach (Control control in Controls)
                {
                    if (control is TextBox)
                    {
                        return (TextBox)control;
                    }
                }
                return null;
            }
        }

        private Control UpDownButtons
        {
            get
            {
                foreach (Control control in Controls)
                {
                    // The first child that is not a TextBox is treated as the up-down buttons.
                    if (!(control is TextBox))
                    {
                        return control;
                    }
                }
                return null;
            }
        }

        public bool ShowUpDown
        {
            get { return UpDownButtons.Visible; }
            set { UpDownButtons.Visible = value; }
        }

        public int MaximumStringLength
        {
            get { return NTNumTextBox.MaxLength; }
            // MaxLength limits typing only; values set from code are not cut.
            set { NTNumTextBox.MaxLength = value; }
        }

        public Color UpDownNTBackColor
        {
            get { return UpDownButtons.BackColor; }
            set { UpDownButtons.BackColor = value; }
        }

        public Color UpDownNTForeColor
        {
            get { return UpDownButtons.ForeColor; }
            set { UpDownButtons.ForeColor = value; }
        }
    }
}
