/*
 * A page for the configuration dialog that edits a FontConfig given to it. The font combo writes
 * the Font text, the color combo writes Color as an HTML color string, and each change raises
 * UpdateConfigEvent so the dialog can react.
 */
using System.Drawing;
using System.Windows.Forms;
using CalroVel.Domain.GoldTrade.QuoInfo;
using CalroVel.Engine.GoldTrade.View.NTDialog;
using CalroVel.UI;

namespace CalroVel.Engine.GoldTrade.View.NTControl.ConfigItemsControl
{
    /// <summary>
    /// 配置对话框中的行情文字页：行情文字的字体和颜色
    /// </summary>
    public class 行情文字Control : UserControl
    {
        private FontConfig config = new FontConfig();
        private NTLabel lblFont;
        private NTLabel lblColor;
        private ComboBox cboFont;
        private NTColorComboBox cboColor;

        public event ConfigDialog.UpdateConfigHandle UpdateConfigEvent;

        public 行情文字Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 编辑的字体配置（对话框给的副本）
        /// </summary>
        public FontConfig Config
        {
            get { return config; }
            set
            {
                // The new config is assigned before the combos are set, so any change events they
                // raise write into the new config and not the old one.
                config = value;
                cboFont.Text = config.Font;
                // FromHtml reads both named colors and #RRGGBB values, the forms that ToHtml
                // writes.
                cboColor.SelectedColor = ColorTranslator.FromHtml(config.Color);
            }
        }

        private void cboFont_TextChanged(object sender, System.EventArgs e)
        {
            // Font names are stored as typed text. The listed choices use the form FontConverter
            // parses when the quote font is applied.
            config.Font = cboFont.Text;
            if (UpdateConfigEvent != null)
                UpdateConfigEvent();
        }

        private void cboColor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // ToHtml gives a name such as "White" for named colors and #RRGGBB for others.
            config.Color = ColorTranslator.ToHtml(cboColor.SelectedColor);
            if (UpdateConfigEvent != null)
                UpdateConfigEvent();
        }

        private void InitializeComponent()
        {
            this.lblFont = new NTLabel();
            this.lblColor = new NTLabel();
            this.cboFont = new ComboBox();
            this.cboColor = new NTColorComboBox();
            this.SuspendLayout();
            // 
            // lblFont
            // 
            this.lblFont.Location = new Point(10, 14);
            this.lblFont.Size = new Size(60, 20);
            this.lblFont.Text = "字体";
            // 
            // cboFont
            // 
            this.cboFont.Items.AddRange(new object[] { "SimSun, 9pt", "SimSun, 10.5pt", "Microsoft YaHei, 9pt", "Arial, 9pt", "Arial, 10pt" });
            this.cboFont.Location = new Point(80, 10);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new Size(180, 20);
            this.cboFont.TextChanged += new System.EventHandler(this.cboFont_TextChanged);
            // 
            // lblColor
            // 
            this.lblColor.Location = new Point(10, 48);
            this.lblColor.Size = new Size(60, 20);
            this.lblColor.Text = "颜色";
            // 
            // cboColor
            // 
            this.cboColor.Items.AddRange(new object[] { Color.White, Color.Yellow, Color.Red, Color.Lime, Color.Cyan, Color.Orange });
            this.cboColor.Location = new Point(80, 44);
            this.cboColor.Name = "cboColor";
            this.cboColor.Size = new Size(180, 20);
            this.cboColor.SelectedIndexChanged += new System.EventHandler(this.cboColor_SelectedIndexChanged);
            // 
            // 行情文字Control
            // 
            this.Controls.Add(this.lblFont);
            this.Controls.Add(this.cboFont);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.cboColor);
            this.Name = "行情文字Control";
            this.ResumeLayout(false);
        }
    }
}
