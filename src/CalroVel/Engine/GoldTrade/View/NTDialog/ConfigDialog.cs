/*
 * Edits quote display settings in a borderless modal form, where a tree on the left picks one of
 * six pages and the right pane shows it. On load, RefreshUI copies the stored market, extra-market
 * and font settings into working clones and gives them to the pages. Each page's change event
 * records its ConfigType in changedPages. OK writes the clones back into QuoteConfigStore, saves,
 * applies market settings, raises only the events for edited pages and then UpdateUIEvent. Cancel
 * and the close label only set DialogResult, so the store is left as it was.
 */
namespace CalroVel.Engine.GoldTrade.View.NTDialog {
    using CalroVel.Core;
    using CalroVel.Core.View;
    using CalroVel.Engine.GoldTrade.View.NTControl;
    using CalroVel.Engine.GoldTrade.View.NTControl.ConfigItemsControl;
    using CalroVel.UI;
    using CalroVel.Domain.GoldTrade.QuoInfo;
    using QuoteConfigs;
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
        /// Rebuilt on every gradient paint to fit the panel being painted; the previous brush is
        /// disposed first and the last one in Dispose.
        /// </summary>
        private LinearGradientBrush lg_brush;
        private 字段配置Control 贵金属品种定制Control;
        private 字段配置Control 贵金属行情定制Control;
        private 字段配置Control 价格对品种定制Control;
        private 行情文字Control 行情文字Control;
        private 字段配置Control 外汇品种定制Control;
        private 字段配置Control 外汇行情定制Control;
        /// <summary>
        /// Defaults to 快捷键 (0), which has no tree node, so a dialog opened without a type falls
        /// back to the first leaf.
        /// </summary>
        private ConfigType defaultShowConfigType;
        /// <summary>
        /// True only between a left-button press on lblLogo and its release; oriPosition holds the
        /// last screen point seen during the drag.
        /// </summary>
        private bool moveFlag;
        private Point oriPosition;
        private IContainer components;
        /// <summary>
        /// Every leaf node's Tag must have a key here, or AfterSelect throws when that node is
        /// selected.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<ConfigType, Control> pages = new System.Collections.Generic.Dictionary<ConfigType, Control>();
        /// <summary>
        /// Holds the pages edited since the last RefreshUI; the OK handler reads it to choose which
        /// events to raise.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<ConfigType> changedPages = new System.Collections.Generic.HashSet<ConfigType>();
        private System.Collections.Generic.List<MarketConfig> marketFields;
        private System.Collections.Generic.List<MarketConfig> forexFields;
        private FontConfig quoteFont;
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

        public delegate void UpdateConfigHandle();

        public delegate void UpdatePriceHandle();

        public delegate void UpdateInternationalHandle();

        public delegate void UpdateExchangeHandle();

        public delegate void UpdateUIHandle();

        /// <summary>
        /// The OK handler raises UpdateConfigEvent only when the 行情文字 page was edited.
        /// </summary>
        public event UpdateConfigHandle UpdateConfigEvent;

        public event UpdatePriceHandle UpdatePriceEvent;

        public event UpdateInternationalHandle UpdateInternationalEvent;

        public event UpdateExchangeHandle UpdateExchangeEvent;

        /// <summary>
        /// Raised on every OK after the targeted events, even when nothing changed.
        /// </summary>
        public event UpdateUIHandle UpdateUIEvent;

        /// <summary>
        /// Leaves no page shown until a node is selected again, and forgets recorded edits.
        /// </summary>
        private void ClearAll() {
            this.panRight.Controls.Clear();
            this.changedPages.Clear();
        }

        public ConfigDialog() {
            this.InitializeComponent();
            this.RefreshUI();
        }

        /// <summary>
        /// The parameterless constructor runs first, so the controls exist and RefreshUI has run
        /// before ShowType is set.
        /// </summary>
        public ConfigDialog(ConfigType type) : this() {
            ShowType = type;
        }

        public ConfigType DefaultShowConfigType {
            get {
                return this.defaultShowConfigType;
            }
            set {
                this.defaultShowConfigType = value;
            }
        }

        /// <summary>
        /// 打开时显示的配置页
        /// </summary>
        public ConfigType ShowType {
            get { return DefaultShowConfigType; }
            set { DefaultShowConfigType = value; }
        }

        /// <summary>
        /// 各页编辑保存的配置的副本，确定时才写回
        /// </summary>
        public void RefreshUI() {
            // Each entry is cloned, so page edits change only these lists until OK copies them
            // into the store, and Cancel drops them.
            this.marketFields = QuoteConfigStore.MarketConfigList.ConvertAll(c => (MarketConfig)c.Clone());
            this.forexFields = QuoteConfigStore.ExtraMarketConfigList.ConvertAll(c => (MarketConfig)c.Clone());
            this.quoteFont = QuoteConfigStore.GetPriceFont("quote");
            // Guarantees a font entry named quote: a missing one becomes a new FontConfig, and a
            // found one is cloned.
            this.quoteFont = this.quoteFont == null ? new FontConfig { Ename = "quote" } : (FontConfig)this.quoteFont.Clone();
            // Three pages share marketFields and two share forexFields by reference, so an edit on
            // one is seen by the others.
            this.贵金属品种定制Control.Fields = this.marketFields;
            this.贵金属行情定制Control.Fields = this.marketFields;
            this.价格对品种定制Control.Fields = this.marketFields;
            this.外汇品种定制Control.Fields = this.forexFields;
            this.外汇行情定制Control.Fields = this.forexFields;
            this.行情文字Control.Config = this.quoteFont;
            // Cleared last, so only edits made after this reload count.
            this.changedPages.Clear();
        }

        /// <summary>
        /// Each of these handlers only records its page; nothing is applied until OK.
        /// </summary>
        private void 行情文字Control_UpdateConfigEvent() {
            this.changedPages.Add(ConfigType.行情文字);
        }

        private void 价格对品种定制Control_UpdateConfigEvent() {
            this.changedPages.Add(ConfigType.价格对品种定制);
        }

        private void 贵金属行情定制Control_UpdateConfigEvent() {
            this.changedPages.Add(ConfigType.贵金属行情定制);
        }

        private void 贵金属品种定制Control_UpdateConfigEvent() {
            this.changedPages.Add(ConfigType.贵金属品种定制);
        }

        private void 外汇品种定制Control_UpdateConfigEvent() {
            this.changedPages.Add(ConfigType.外汇品种定制);
        }

        private void 外汇行情定制Control_UpdateConfigEvent() {
            this.changedPages.Add(ConfigType.外汇行情定制);
        }

        /// <summary>
        /// 确定：写回并保存配置，通知改过的部分，再通知界面重建
        /// </summary>
        private void ntButton1_Click(object sender, EventArgs e) {
            // The store's lists are refilled in place with the working objects rather than swapped
            // for new lists.
            QuoteConfigStore.MarketConfigList.Clear();
            QuoteConfigStore.MarketConfigList.AddRange(this.marketFields);
            QuoteConfigStore.ExtraMarketConfigList.Clear();
            QuoteConfigStore.ExtraMarketConfigList.AddRange(this.forexFields);
            // RemoveAll followed by Add leaves exactly one font entry with this Ename, even if the
            // store held duplicates.
            QuoteConfigStore.FontConfigList.RemoveAll(f => f.Ename == this.quoteFont.Ename);
            QuoteConfigStore.FontConfigList.Add(this.quoteFont);
            // Saving and ApplyMarketSettings run before any event, so listeners see the new
            // settings.
            QuoteConfigStore.SaveConfigs();
            QuoGlobal.ApplyMarketSettings();
            if (this.changedPages.Contains(ConfigType.行情文字) && this.UpdateConfigEvent != null)
                this.UpdateConfigEvent();
            if (this.changedPages.Contains(ConfigType.价格对品种定制) && this.UpdatePriceEvent != null)
                this.UpdatePriceEvent();
            // Either 外汇 page triggers this event; editing only 外汇行情定制, for example, raises it and
            // UpdateUIEvent and nothing else.
            if ((this.changedPages.Contains(ConfigType.外汇品种定制) || this.changedPages.Contains(ConfigType.外汇行情定制)) && this.UpdateInternationalEvent != null)
                this.UpdateInternationalEvent();
            if ((this.changedPages.Contains(ConfigType.贵金属品种定制) || this.changedPages.Contains(ConfigType.贵金属行情定制)) && this.UpdateExchangeEvent != null)
                this.UpdateExchangeEvent();
            if (this.UpdateUIEvent != null)
                this.UpdateUIEvent();
            // Setting DialogResult closes a form shown with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void ntButton2_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 每次打开都从保存的配置开始，并选中 ShowType 的页
        /// </summary>
        private void ConfigDialog_Load(object sender, EventArgs e) {
            // Reloading on every open discards edits left over from a cancelled session.
            this.RefreshUI();
            TreeNode[] nodes = this.ntTreeView1.Nodes.Find(this.defaultShowConfigType.ToString(), true);
            // Nodes.Find matches node Name, which CreateTreeNodeInstance sets to the enum name.
            // With no match, such as the default 快捷键, the first child of the first parent
            // (贵金属品种定制) is selected.
            this.ntTreeView1.SelectedNode = nodes.Length > 0 ? nodes[0] : this.ntTreeView1.Nodes[0].Nodes[0];
        }

        /// <summary>
        /// 分类节点只用于展开，不能选中
        /// </summary>
        private void ntTreeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
            // Parent nodes carry no Tag, so cancelling them here lets AfterSelect cast Tag without
            // a null check.
            e.Cancel = e.Node.Tag == null;
        }

        /// <summary>
        /// 右侧显示选中节点的配置页
        /// </summary>
        private void ntTreeView1_AfterSelect(object sender, TreeViewEventArgs e) {
            Control page = this.pages[(ConfigType)e.Node.Tag];
            // Only one page is hosted at a time, and the dictionary keeps the others, so their
            // state survives switching.
            this.panRight.Controls.Clear();
            page.Dock = DockStyle.Fill;
            this.panRight.Controls.Add(page);
            this.ntLabel1.Text = e.Node.Text;
        }

        private void ConfigDialog_FormClosing(object sender, FormClosingEventArgs e) {
            // Ends a drag that is still active if the form closes while the button is down.
            this.moveFlag = false;
        }

        private void ntTreeView1_DrawNode(object sender, DrawTreeNodeEventArgs e) {
        }

        private void panTitle_Paint(object sender, PaintEventArgs e) {
            this.PaintGradient(this.panTitle, e);
        }

        private void panMain_Paint(object sender, PaintEventArgs e) {
            // Width - 1 and Height - 1 keep the border inside the client area.
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, this.panMain.Width - 1, this.panMain.Height - 1);
        }

        private void panLeft_Paint(object sender, PaintEventArgs e) {
            e.Graphics.DrawLine(Pens.Gray, this.panLeft.Width - 1, 0, this.panLeft.Width - 1, this.panLeft.Height);
        }

        private void panRight_Paint(object sender, PaintEventArgs e) {
            this.PaintGradient(this.panRight, e);
        }

        private void PaintGradient(Control panel, PaintEventArgs e) {
            // A panel with zero width or height gives an empty rectangle, which cannot form a
            // gradient brush.
            if (panel.Width <= 0 || panel.Height <= 0)
                return;
            if (this.lg_brush != null)
                this.lg_brush.Dispose();
            this.lg_brush = new LinearGradientBrush(panel.ClientRectangle, Color.FromArgb(64, 64, 64), Color.FromArgb(32, 32, 32), LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(this.lg_brush, panel.ClientRectangle);
        }

        private void lblClose_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Leaf names must be ConfigType member names because Enum.Parse turns them into the Tag;
        /// parents get no Tag.
        /// </summary>
        private TreeNode CreateTreeNodeInstance(string sNodeName, bool bParent = false) {
            TreeNode node = new TreeNode(sNodeName) { Name = sNodeName };
            if (!bParent)
                node.Tag = Enum.Parse(typeof(ConfigType), sNodeName);
            return node;
        }

        private void AddTreeNodeRange(TreeNode tnParent, TreeNode[] subNodes) {
            tnParent.Nodes.AddRange(subNodes);
            this.ntTreeView1.Nodes.Add(tnParent);
            tnParent.Expand();
        }

        private void lblLogo_MouseDown(object sender, MouseEventArgs e) {
            this.moveFlag = e.Button == MouseButtons.Left;
            // Screen coordinates are used instead of e.Location, so the reference point stays
            // valid while the form itself moves.
            this.oriPosition = Control.MousePosition;
        }

        private void lblLogo_MouseMove(object sender, MouseEventArgs e) {
            if (!this.moveFlag)
                return;
            Point now = Control.MousePosition;
            // Moves the form by the mouse delta: with the origin at (100,100), the mouse now at
            // (110,95) and the form at (300,200), the form moves to (310,195).
            this.Location = new Point(this.Location.X + now.X - this.oriPosition.X, this.Location.Y + now.Y - this.oriPosition.Y);
            this.oriPosition = now;
        }

        private void lblLogo_MouseUp(object sender, MouseEventArgs e) {
            this.moveFlag = false;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null)
                    this.components.Dispose();
                if (this.lg_brush != null)
                    this.lg_brush.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// WinForms docks the last-added control first. So panTitle takes the top, label3 and then
        /// label2 take the bottom, and panMain, added first, fills the rest. Inside panMain,
        /// panLeft spans the full height and ntLabel1 sits above panRight only. The pages
        /// dictionary and change subscriptions are set here, before Load selects a node.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.imgLogo = new Bitmap(16, 16);
            this.imgClose = new Bitmap(16, 16);
            this.panTitle = new NTPanel();
            this.lblLogo = new NTLabel();
            this.lblClose = new NTLabel();
            this.panMain = new NTPanel();
            this.panLeft = new NTPanel();
            this.ntTreeView1 = new NTTreeView();
            this.panRight = new NTPanel();
            this.ntLabel1 = new NTLabel();
            this.label2 = new Label();
            this.label3 = new Label();
            this.ntButton1 = new NTButton();
            this.ntButton2 = new NTButton();
            this.贵金属品种定制Control = new 字段配置Control();
            this.贵金属行情定制Control = new 字段配置Control();
            this.价格对品种定制Control = new 字段配置Control();
            this.行情文字Control = new 行情文字Control();
            this.外汇品种定制Control = new 字段配置Control();
            this.外汇行情定制Control = new 字段配置Control();
            this.SuspendLayout();
            // 
            // panTitle
            // 
            this.panTitle.Controls.Add(this.lblClose);
            this.panTitle.Controls.Add(this.lblLogo);
            this.panTitle.Dock = DockStyle.Top;
            this.panTitle.Height = 30;
            this.panTitle.Name = "panTitle";
            this.panTitle.Paint += new PaintEventHandler(this.panTitle_Paint);
            // 
            // lblLogo
            // 
            this.lblLogo.BackColor = Color.Transparent;
            this.lblLogo.ForeColor = Color.White;
            this.lblLogo.Image = this.imgLogo;
            this.lblLogo.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblLogo.Location = new Point(6, 5);
            this.lblLogo.Name = "lblLogo";
            this.lblLogo.Size = new Size(300, 20);
            this.lblLogo.Text = "    行情设置";
            this.lblLogo.MouseDown += new MouseEventHandler(this.lblLogo_MouseDown);
            this.lblLogo.MouseMove += new MouseEventHandler(this.lblLogo_MouseMove);
            this.lblLogo.MouseUp += new MouseEventHandler(this.lblLogo_MouseUp);
            // 
            // lblClose
            // 
            this.lblClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblClose.BackColor = Color.Transparent;
            this.lblClose.ForeColor = Color.White;
            this.lblClose.Location = new Point(566, 5);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new Size(24, 20);
            this.lblClose.Text = "×";
            this.lblClose.Click += new EventHandler(this.lblClose_Click);
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.panRight);
            this.panMain.Controls.Add(this.ntLabel1);
            this.panMain.Controls.Add(this.panLeft);
            this.panMain.Dock = DockStyle.Fill;
            this.panMain.Name = "panMain";
            this.panMain.Paint += new PaintEventHandler(this.panMain_Paint);
            // 
            // panLeft
            // 
            this.panLeft.Controls.Add(this.ntTreeView1);
            this.panLeft.Dock = DockStyle.Left;
            this.panLeft.Name = "panLeft";
            this.panLeft.Width = 160;
            this.panLeft.Paint += new PaintEventHandler(this.panLeft_Paint);
            // 
            // ntTreeView1
            // 
            this.ntTreeView1.Dock = DockStyle.Fill;
            this.ntTreeView1.HideSelection = false;
            this.ntTreeView1.Name = "ntTreeView1";
            this.ntTreeView1.BeforeSelect += new TreeViewCancelEventHandler(this.ntTreeView1_BeforeSelect);
            this.ntTreeView1.AfterSelect += new TreeViewEventHandler(this.ntTreeView1_AfterSelect);
            this.AddTreeNodeRange(this.CreateTreeNodeInstance("贵金属", true), new TreeNode[] {
                this.CreateTreeNodeInstance(ConfigType.贵金属品种定制.ToString()),
                this.CreateTreeNodeInstance(ConfigType.贵金属行情定制.ToString()),
                this.CreateTreeNodeInstance(ConfigType.价格对品种定制.ToString()) });
            this.AddTreeNodeRange(this.CreateTreeNodeInstance("外汇", true), new TreeNode[] {
                this.CreateTreeNodeInstance(ConfigType.外汇品种定制.ToString()),
                this.CreateTreeNodeInstance(ConfigType.外汇行情定制.ToString()) });
            this.AddTreeNodeRange(this.CreateTreeNodeInstance("显示", true), new TreeNode[] {
                this.CreateTreeNodeInstance(ConfigType.行情文字.ToString()) });
            // 
            // ntLabel1
            // 
            this.ntLabel1.Dock = DockStyle.Top;
            this.ntLabel1.Height = 24;
            this.ntLabel1.Name = "ntLabel1";
            // 
            // panRight
            // 
            this.panRight.Dock = DockStyle.Fill;
            this.panRight.Name = "panRight";
            this.panRight.Paint += new PaintEventHandler(this.panRight_Paint);
            // 
            // pages
            // 
            this.pages[ConfigType.贵金属品种定制] = this.贵金属品种定制Control;
            this.pages[ConfigType.贵金属行情定制] = this.贵金属行情定制Control;
            this.pages[ConfigType.价格对品种定制] = this.价格对品种定制Control;
            this.pages[ConfigType.行情文字] = this.行情文字Control;
            this.pages[ConfigType.外汇品种定制] = this.外汇品种定制Control;
            this.pages[ConfigType.外汇行情定制] = this.外汇行情定制Control;
            this.贵金属品种定制Control.UpdateConfigEvent += new UpdateConfigHandle(this.贵金属品种定制Control_UpdateConfigEvent);
            this.贵金属行情定制Control.UpdateConfigEvent += new UpdateConfigHandle(this.贵金属行情定制Control_UpdateConfigEvent);
            this.价格对品种定制Control.UpdateConfigEvent += new UpdateConfigHandle(this.价格对品种定制Control_UpdateConfigEvent);
            this.行情文字Control.UpdateConfigEvent += new UpdateConfigHandle(this.行情文字Control_UpdateConfigEvent);
            this.外汇品种定制Control.UpdateConfigEvent += new UpdateConfigHandle(this.外汇品种定制Control_UpdateConfigEvent);
            this.外汇行情定制Control.UpdateConfigEvent += new UpdateConfigHandle(this.外汇行情定制Control_UpdateConfigEvent);
            // 
            // label2, label3
            // 
            this.label2.Dock = DockStyle.Bottom;
            this.label2.Height = 1;
            this.label2.BackColor = Color.Gray;
            this.label3.Dock = DockStyle.Bottom;
            this.label3.Height = 40;
            this.label3.Controls.Add(this.ntButton1);
            this.label3.Controls.Add(this.ntButton2);
            // 
            // ntButton1
            // 
            this.ntButton1.Location = new Point(420, 8);
            this.ntButton1.Name = "ntButton1";
            this.ntButton1.Size = new Size(75, 24);
            this.ntButton1.Text = "确定";
            this.ntButton1.Click += new EventHandler(this.ntButton1_Click);
            // 
            // ntButton2
            // 
            this.ntButton2.Location = new Point(505, 8);
            this.ntButton2.Name = "ntButton2";
            this.ntButton2.Size = new Size(75, 24);
            this.ntButton2.Text = "取消";
            this.ntButton2.Click += new EventHandler(this.ntButton2_Click);
            // 
            // ConfigDialog
            // 
            this.ClientSize = new Size(600, 420);
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ConfigDialog";
            this.Text = "行情设置";
            this.Load += new EventHandler(this.ConfigDialog_Load);
            this.FormClosing += new FormClosingEventHandler(this.ConfigDialog_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 快捷键 and 外汇行情文字 have no tree node or page. 品种设置 and list share values with other members,
        /// so they compare equal to those members and map to the same page key.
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
