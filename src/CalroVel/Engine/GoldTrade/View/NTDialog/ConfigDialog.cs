namespace CalroVel.Engine.GoldTrade.View.NTDialog {
    using CalroVel.Core;
    using CalroVel.Core.View;
    using CalroVel.Engine.GoldTrade.View.NTControl;
    using CalroVel.Engine.GoldTrade.View.NTControl.ConfigItemsControl;
    using CalroVel.UI;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Reflection;
    using System.Windows.Forms;

    [Obfuscation(Feature="renaming", ApplyToMembers=true)]
    public partial class ConfigDialog : AbstractDialogForm {
        private Image imgLogo;
        private Image imgClose;
        /// <summary>
        /// Brush used by the panel Paint handlers. It holds a GDI+ resource and belongs to this
        /// dialog.
        /// </summary>
        private LinearGradientBrush lg_brush;
        private 字段配置Control 贵金属品种定制Control;
        private 字段配置Control 贵金属行情定制Control;
        private 字段配置Control 价格对品种定制Control;
        private 行情文字Control 行情文字Control;
        private 字段配置Control 外汇品种定制Control;
        private 字段配置Control 外汇行情定制Control;
        /// <summary>
        /// Used to choose which category panel is shown when the dialog opens. It holds a
        /// ConfigType value, and an unset field defaults to 快捷键 because that member is 0.
        /// </summary>
        private ConfigType defaultShowConfigType;
        /// <summary>
        /// Set while the title-bar label is being dragged. lblLogo_MouseMove should only move the
        /// form while this is true, so MouseUp has to clear it.
        /// </summary>
        private bool moveFlag;
        /// <summary>
        /// Holds the pointer position captured on MouseDown. Later moves are measured against it to
        /// shift the form by the drag distance.
        /// </summary>
        private Point oriPosition;
        private IContainer components;
        private NTButton ntButton1;
        private NTButton ntButton2;
        private NTPanel panLeft;
        private NTTreeView ntTreeView1;
        private NTPanel panRight;
        private NTPanel panTitle;
        private NTLabel lblClose;
        private NTLabel ntLabel1;
        private NTLabel lblLogo;
        private NTPanel panMain;
        private Label label3;
        private Label label2;

        /// <summary>
        /// The dialog raises these five events to notify the main window that settings have
        /// changed. Any subscriber left attached keeps the main window referenced for as long as
        /// this dialog lives.
        /// </summary>
        public event UpdateConfigHandle UpdateConfigEvent;

        public event UpdatePriceHandle UpdatePriceEvent;

        public event UpdateInternationalHandle UpdateInternationalEvent;

        public event UpdateExchangeHandle UpdateExchangeEvent;

        public event UpdateUIHandle UpdateUIEvent;

        private void ClearAll() {
        }

        public ConfigDialog() {
        }

        public ConfigType DefaultShowConfigType {
            get {
                return this.defaultShowConfigType;
            }
            set {
                this.defaultShowConfigType = value;
            }
        }

        public void RefreshUI() {
        }

        private void 行情文字Control_UpdateConfigEvent() {
        }

        private void 价格对品种定制Control_UpdateConfigEvent() {
        }

        private void 贵金属行情定制Control_UpdateConfigEvent() {
        }

        private void 贵金属品种定制Control_UpdateConfigEvent() {
        }

        private void 外汇品种定制Control_UpdateConfigEvent() {
        }

        private void 外汇行情定制Control_UpdateConfigEvent() {
        }

        private void ntButton1_Click(object sender, EventArgs e) {
        }

        private void ntButton2_Click(object sender, EventArgs e) {
        }

        private void ConfigDialog_Load(object sender, EventArgs e) {
        }

        private void ntTreeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
        }

        private void ntTreeView1_AfterSelect(object sender, TreeViewEventArgs e) {
        }

        private void ConfigDialog_FormClosing(object sender, FormClosingEventArgs e) {
        }

        private void ntTreeView1_DrawNode(object sender, DrawTreeNodeEventArgs e) {
        }

        private void panTitle_Paint(object sender, PaintEventArgs e) {
        }

        private void panMain_Paint(object sender, PaintEventArgs e) {
        }

        private void panLeft_Paint(object sender, PaintEventArgs e) {
        }

        private void panRight_Paint(object sender, PaintEventArgs e) {
        }

        private void lblClose_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// bParent defaults to false, so callers creating a category node must pass true
        /// explicitly.
        /// </summary>
        private TreeNode CreateTreeNodeInstance(string sNodeName, bool bParent = false) {
            return null;
        }

        private void AddTreeNodeRange(TreeNode tnParent, TreeNode[] subNodes) {
        }

        private void lblLogo_MouseDown(object sender, MouseEventArgs e) {
        }

        private void lblLogo_MouseMove(object sender, MouseEventArgs e) {
        }

        private void lblLogo_MouseUp(object sender, MouseEventArgs e) {
        }

        protected override void Dispose(bool disposing) {
        }

        private void InitializeComponent() {
        }

        /// <summary>
        /// Values are not contiguous, and the numbering runs 0, 3, 4, 5, 10, 13, 14, 20. Code that
        /// indexes arrays or tree nodes by this enum, or casts stored integers back to it, must use
        /// the explicit values rather than ordinal positions.
        /// </summary>
        public enum ConfigType {
            快捷键 = 0,
            贵金属行情定制 = 3,
            贵金属品种定制 = 4,
            价格对品种定制 = 5,
            行情文字 = 10,
            外汇行情定制 = 13,
            外汇品种定制 = 14,
            外汇行情文字 = 20,
            品种设置 = 贵金属品种定制,
            list = 贵金属行情定制
        }
    }
}
