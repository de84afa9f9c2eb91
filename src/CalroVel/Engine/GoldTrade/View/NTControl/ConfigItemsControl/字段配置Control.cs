/*
 * A check-list page for the configuration dialog that edits the field list it is given. The setter
 * lists the fields in order, and each tick writes the field's Hide flag back by the same index,
 * then raises UpdateConfigEvent.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CalroVel.Domain.GoldTrade.QuoInfo;
using CalroVel.Engine.GoldTrade.View.NTDialog;

namespace CalroVel.Engine.GoldTrade.View.NTControl.ConfigItemsControl
{
    /// <summary>
    /// 配置对话框中的字段配置页：行情表的字段，勾选的显示
    /// </summary>
    public class 字段配置Control : UserControl
    {
        private List<MarketConfig> fields = new List<MarketConfig>();
        private CheckedListBox lstFields;

        public event ConfigDialog.UpdateConfigHandle UpdateConfigEvent;

        public 字段配置Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 编辑的字段（对话框给的副本）
        /// </summary>
        public List<MarketConfig> Fields
        {
            get { return fields; }
            set
            {
                fields = value;
                lstFields.Items.Clear();
                foreach (MarketConfig item in fields)
                    lstFields.Items.Add(item.Ename, item.Hide != "true");
            }
        }

        private void lstFields_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so the new state comes from
            // e.NewValue. Index e.Index is valid only because the items were added in the same
            // order as the fields.
            fields[e.Index].Hide = e.NewValue == CheckState.Checked ? "false" : "true";
            if (UpdateConfigEvent != null)
                UpdateConfigEvent();
        }

        private void InitializeComponent()
        {
            this.lstFields = new CheckedListBox();
            this.SuspendLayout();
            // 
            // lstFields
            // 
            this.lstFields.CheckOnClick = true;
            this.lstFields.Dock = DockStyle.Fill;
            this.lstFields.MultiColumn = true;
            this.lstFields.Name = "lstFields";
            this.lstFields.ItemCheck += new ItemCheckEventHandler(this.lstFields_ItemCheck);
            // 
            // 字段配置Control
            // 
            this.Controls.Add(this.lstFields);
            this.Name = "字段配置Control";
            this.ResumeLayout(false);
        }
    }
}
