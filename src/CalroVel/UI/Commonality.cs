/*
 * Supplies two Windows Forms controls with custom painting. NTToolStrip installs a nested
 * ToolStripProfessionalRenderer in its constructor, which paints the strip, item backgrounds and
 * arrows in fixed colours and draws no separators or border. NTTreeView switches itself to
 * OwnerDrawAll and handles DrawNode. On each paint it loads its bitmaps from project resources
 * once, works out per-node flags and layout rectangles, and passes them to one of three painters
 * chosen by the Styles property. The handler never sets DrawDefault, so a node shows only what the
 * chosen painter draws for its case.
 */
using CalroVel.UI;
using System.Drawing;
using System.Windows.Forms;
namespace CalroVel.UI{
    /// <summary>
    /// NTToolStrip
    /// 工具栏样式
    /// </summary>
    public   class NTToolStrip: System.Windows.Forms.ToolStrip
    {   
        /// <summary>
        /// Holds the designer-style container created in InitializeComponent and released in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region 构造
        /// <summary>
        /// InitializeComponent must run first so that Dispose has a container to release.
        /// </summary>
        public NTToolStrip()
        {
            InitializeComponent();         
            // Sets the same colour that the renderer paints, so the 5-pixel strip the renderer
            // leaves unfilled at the bottom matches the rest of the bar.
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            // Replacing the renderer routes all item, arrow, separator and border painting through
            // the overrides below instead of the professional defaults.
            base.Renderer = new CustomToolStripRenderer();
        }
        /// <summary>
        /// Releases the container only on an explicit dispose, not from the finalizer path, and
        /// then lets the base ToolStrip clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region arrow
        /// <summary>
        /// Each override replaces the base drawing outright and never calls the base method, so the
        /// professional gradients and highlights do not appear.
        /// </summary>
        private class CustomToolStripRenderer : ToolStripProfessionalRenderer
        {
            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e) //渲染工具栏背景
            {
                // The rectangle is the whole client area minus its bottom 5 pixels. For a strip 25
                // pixels high, rows 0 to 19 are filled.
                Rectangle rect = new Rectangle(e.ToolStrip.ClientRectangle.X, e.ToolStrip.ClientRectangle.Y, e.ToolStrip.ClientRectangle.Width, e.ToolStrip.ClientRectangle.Height-5);
                using (Brush brush = new SolidBrush(System.Drawing.SystemColors.ControlLight))
                    e.Graphics.FillRectangle(brush, rect); //工具栏的背景颜色
            }
            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e) //渲染菜单背景
            {
                // The rectangle is sized from the whole ToolStrip's client area rather than the
                // item's own bounds, so the yellow fill is not limited to the item's size.
                Rectangle rect = new Rectangle(e.ToolStrip.ClientRectangle.X, e.ToolStrip.ClientRectangle.Y, e.ToolStrip.ClientRectangle.Width, e.ToolStrip.ClientRectangle.Height);
                e.Graphics.FillRectangle(Brushes.Yellow, rect); //筛选下拉菜单的背景颜色，即黄色显示部分
            } 
            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e) //渲染鼠标滑过时背景
            {
                Rectangle rect = new Rectangle(e.ToolStrip.ClientRectangle.X, e.ToolStrip.ClientRectangle.Y, e.ToolStrip.ClientRectangle.Width, e.ToolStrip.ClientRectangle.Height);
                // Only a selected (hovered or focused) button gets the red fill. Otherwise nothing
                // is painted and the strip background shows through.
                if (e.Item.Selected)
                    e.Graphics.FillRectangle(Brushes.Red, rect); //按钮组，鼠标滑过时显示的颜色，默认是模式按钮组区域里的选择器，此处可以不设置
            }
            protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e) //渲染下拉按钮背景
            {
                Rectangle rect = new Rectangle(e.ToolStrip.ClientRectangle.X, e.ToolStrip.ClientRectangle.Y, e.ToolStrip.ClientRectangle.Width, e.ToolStrip.ClientRectangle.Height);
                // Unlike the plain button override, this fill does not check Selected, so
                // drop-down buttons are red in every state.
                e.Graphics.FillRectangle(Brushes.Red, rect); //显示的模式“节点模式”、“深度模式”下拉菜单部分的背景颜色
            }
            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e) //渲染扩展按钮箭头（显示的模式“节点模式”、“深度模式”下拉菜单部分的锐角箭头）
            {
                // A new bold 10-point Marlett font is built on every arrow paint.
                System.Drawing.Font _font = new System.Drawing.Font("Marlett", 10, FontStyle.Bold);
                // The arrow is the glyph "5" of the Marlett symbol font, drawn inside
                // e.ArrowRectangle in place of the default arrow.
                e.Graphics.DrawString("5", _font, Brushes.Red, e.ArrowRectangle, StringFormat.GenericDefault);
            }
            /// <summary>
            /// The empty body draws no separator line, but a separator item still takes up its
            /// space in the layout.
            /// </summary>
            protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e) //渲染分割线，不绘制
            {
            }
            /// <summary>
            /// The empty body means no border is drawn around the strip.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e) //渲染工具栏边框
            {
               
            } 
        }
        #endregion
    }

    /// <summary>
    /// NTTreeView
    /// </summary>
    public class NTTreeView: System.Windows.Forms.TreeView
    {
        #region 变量声明
        /// <summary>
        /// These twelve images stay null until the first DrawNode paint, which loads all of them
        /// together from Properties.Resources.
        /// </summary>
        private Image branchOpenImage = null;
        private Image branchCloseImage = null;
        private Image branchOpen2Image = null;
        private Image branchClose2Image = null;
        private Image selectedImage = null;
        private Image unselectedImage = null;
        private Image rootCloseImage = null;
        private Image rootOpenImage = null;
        private Image closedParentImage = null;
        private Image expandedParentImage = null;
        private Image leafImage = null;
        private Image nodeCloseImage = null;
        /// <summary>
        /// Backing field for Styles. Its default value is None, which routes painting to
        /// PaintDefaultNode.
        /// </summary>
        private TreeViewStyles styles;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 工具窗口样式
        /// </summary>
        public TreeViewStyles Styles
        {
            // Returns the style last assigned. The property itself does not trigger a repaint.
            get
            {
                return styles;
            }
            // Any value is stored, including numbers outside the enum. The switch in
            // PaintTreeViewNode sends such values to the default painter.
            set
            {
                styles = value;
            }
        }
        /// <summary>
        /// Chooses which painter PaintTreeViewNode calls: TradeViewStyle goes to PaintTradeNode,
        /// DataManageViewStyle to PaintDataManageNode, and anything else to PaintDefaultNode.
        /// </summary>
        public enum TreeViewStyles
        {
            /// <summary>
            /// 基础工具
            /// </summary>
            None = 0,
            /// <summary>
            /// 交易模块工具
            /// </summary>
            TradeViewStyle = 1,
            /// <summary>
            /// 数据管理模块工具
            /// </summary>
            DataManageViewStyle = 2
        }
       #endregion

        #region 构造
        /// <summary>
        /// 树行
        /// </summary>
        public NTTreeView()
        {
            InitializeComponent();
            FullRowSelect = false;//完整选定行
            LabelEdit = false; //不可编辑标签
            ShowPlusMinus = true; //可伸缩节点
            ShowRootLines = false;
            // DrawNode is raised only when DrawMode is not Normal.
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            // Every node paint passes through TreeView_DrawNode to PaintTreeViewNode.
            DrawNode += new DrawTreeNodeEventHandler(TreeView_DrawNode);
        }
        /// <summary>
        /// Same disposal pattern as NTToolStrip: the container is released only when disposing is
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region 画节点枝干
        private void TreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // 画修饰节点枝干
            PaintTreeViewNode(sender, e);
        }
        /// <summary>
        /// 绘制节点 选中、未选中、根节点、栏目父节点、栏目子节点
        /// </summary>
        private void PaintTreeViewNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Stops at once if the event has no sender, before any image is loaded or anything is
            // drawn.
            if (sender == null) return;

            // Assigns OwnerDrawAll again on every paint, keeping the control in full owner-draw
            // mode even if the mode was changed after construction.
            DrawMode = TreeViewDrawMode.OwnerDrawAll;

            // All twelve images are assigned in one block, so testing branchOpenImage alone tells
            // whether the block has already run.
            if (branchOpenImage == null)
            {
                #region 赋值
                branchOpenImage = Properties.Resources.branch_open;
                branchCloseImage = Properties.Resources.branch_close;
                branchOpen2Image = Properties.Resources.branch_open2;
                branchClose2Image = Properties.Resources.branch_close2;
                selectedImage = Properties.Resources.pic_xz;
                unselectedImage = Properties.Resources.pic_wxz;
                rootCloseImage = Properties.Resources.RootClose;
                rootOpenImage = Properties.Resources.RootOpen;
                closedParentImage = Properties.Resources.ClosedParentNode;
                expandedParentImage = Properties.Resources.ExpandedParentNode;
                leafImage = Properties.Resources.Leaf;
                nodeCloseImage = Properties.Resources.NodeClose;
                #endregion
            }

            // 是否是根节点
            bool isRoot = e.Node.Parent == null;
            // 是否没有子节点
            bool isLeaf = e.Node.Nodes.Count == 0;
            // 是否有兄弟节点
            bool hasSibling = e.Node.NextNode != null || (e.Node.Parent != null && e.Node == e.Node.Parent.LastNode);
            // 是否是根节点扩展状态
            bool isRootExpanded = (this.Nodes.Count == 1) && this.Nodes[0].IsExpanded;

            // 经过
            bool isHot = (e.State & TreeNodeStates.Hot) == TreeNodeStates.Hot;
            // 选择
            bool isSelected = (e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected;

            // 21 is the icon edge used by the default painter. Its integer half, 21 / 2 = 10,
            // offsets both the text and the icons downward.
            int iconSize = 21;
            // Level is the node depth (0 for top-level nodes, 1 for their children). The trade and
            // default painters treat level 1 specially, and icon x positions shift one pixel left
            // per level.
            int level = e.Node.Level;

            // 画图空间
            Rectangle iconRect = new Rectangle(e.Node.Bounds.X - 24, e.Node.Bounds.Y, e.Bounds.Height, 22);
            // For node bounds at (40, 60) in a 22-pixel row, iconRect is (16, 60, 22, 22) and the
            // text origin is (50, 70). The zero width and height give DrawString a start point but
            // no box to wrap within.
            RectangleF textRect = new RectangleF(e.Node.Bounds.X + (iconSize / 2), e.Node.Bounds.Y + (iconSize / 2), 0, 0);
            Graphics demoImgG = e.Graphics;
            // Clearing any leftover transform keeps the coordinates above in control space, and
            // anti-aliasing smooths the image and text edges.
            demoImgG.ResetTransform();
            demoImgG.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            switch (Styles)
            {
                case TreeViewStyles.TradeViewStyle:
                    PaintTradeNode(demoImgG, e, iconSize, level, iconRect, textRect, isRoot, isLeaf, hasSibling, isRootExpanded, isHot, isSelected);
                    break;
                case TreeViewStyles.DataManageViewStyle:
                    PaintDataManageNode(demoImgG, e, iconSize, level, iconRect, textRect, isRoot, isLeaf, hasSibling, isRootExpanded, isHot, isSelected);
                    break;
                // Covers None and any value of styles that is not one of the other two enum
                // members.
                default:
                    PaintDefaultNode(demoImgG, e, iconSize, level, iconRect, textRect, isRoot, isLeaf, hasSibling, isRootExpanded, isHot, isSelected);
                    break;
            }
        }

        /// <summary>
        /// 绘制节点 选中、未选中、根节点、栏目父节点、栏目子节点
        /// </summary>
        private void PaintTradeNode(Graphics demoImgG, DrawTreeNodeEventArgs e, int iconSize, int level, Rectangle iconRect, RectangleF textRect, bool isRoot, bool isLeaf, bool hasSibling, bool isRootExpanded, bool isHot, bool isSelected)
        {
            // The band spans the full control width but stops one pixel short of the row height,
            // so consecutive rows are separated by a 1-pixel line the fill never touches.
            Rectangle Rect = new Rectangle(0, e.Node.Bounds.Y, this.Width, e.Node.Bounds.Height - 1);
            // Every row gets a background here, whatever its level or type: white when selected,
            // WhiteSmoke otherwise.
            if (isSelected)
            {
                demoImgG.FillRectangle(Brushes.White, Rect);
            }
            else
            {
                demoImgG.FillRectangle(Brushes.WhiteSmoke, Rect);
            }
            // 如果节点被选中
            if (isSelected)
            {
                // 在树中第一层的节点
                if (level == 1)
                {

                    demoImgG.FillRectangle(Brushes.White, Rect);
                    // Text appears in only two cases: selected level-1 nodes (Verdana 9, black)
                    // and unselected top-level nodes (gray, below). All other nodes show only the
                    // background band.
                    demoImgG.DrawString(e.Node.Text, new Font("Verdana", 9, FontStyle.Regular), Brushes.Black, textRect);
                }
            }
            else
            // 未被选中
            {
                // 没有父节点
                if (isRoot)
                {
                    demoImgG.DrawString(e.Node.Text, new Font("微软雅黑", 10, FontStyle.Regular), Brushes.Gray, textRect);
                }
            }


        }
        /// <summary>
        /// 绘制节点 选中、未选中、根节点、栏目父节点、栏目子节点
        /// </summary>
        private void PaintDataManageNode(Graphics demoImgG, DrawTreeNodeEventArgs e, int iconSize, int level, Rectangle iconRect, RectangleF textRect, bool isRoot, bool isLeaf, bool hasSibling, bool isRootExpanded, bool isHot, bool isSelected)
        {
            // 未被选中
            if (!isSelected)
            {
                // 没有父节点
                if (isRoot)
                {
                    // Only text is drawn in this style, with no background or icon. The result
                    // does not depend on selection: top-level nodes and nodes with children get
                    // black 10-point text in both branches.
                    demoImgG.DrawString(e.Node.Text, new Font("微软雅黑", 10, FontStyle.Regular), System.Drawing.Brushes.Black, textRect);
                }
                else
                // 有父节点
                {
                    // 有子节点
                    if (!isLeaf)
                    {
                        demoImgG.DrawString(e.Node.Text, new Font("微软雅黑", 10, FontStyle.Regular),System.Drawing.Brushes.Black, textRect);
                    }
                }
            }
            // 被选中: a root or parent node keeps its text
            else if (isRoot || !isLeaf)
            {
                // Nested nodes without children fail both this test and the unselected tests, so
                // they are never labelled in this style.
                demoImgG.DrawString(e.Node.Text, new Font("微软雅黑", 10, FontStyle.Regular), System.Drawing.Brushes.Black, textRect);
            }

        }
        /// <summary>
        /// 绘制节点 选中、未选中、根节点、栏目父节点、栏目子节点
        /// </summary>
        private void PaintDefaultNode(Graphics demoImgG, DrawTreeNodeEventArgs e, int iconSize, int level, Rectangle iconRect, RectangleF textRect, bool isRoot, bool isLeaf, bool hasSibling, bool isRootExpanded, bool isHot, bool isSelected)
        {
            // Every case draws one 21-by-21 icon at iconRect.Top + 10 and then the label at
            // textRect. The cases differ only in the image, the font and the x formula.
            if (isSelected)
            {
                // 在树中第一层的节点
                if (level == 1)
                {
					// Here x = iconRect.Left - 20 + 21 - 1, which reduces to iconRect.Left itself.
					// With the 16 from the earlier example, the icon is drawn at x = 16.
					demoImgG.DrawImage(this.closedParentImage, iconRect.Left - 20 + iconSize - level, iconRect.Top + (iconSize / 2), iconSize, iconSize);
					demoImgG.DrawString(e.Node.Text, new Font("Verdana", 9, FontStyle.Regular), Brushes.Black, textRect);
                }
                else
                {
					// 有父节点，有子节点
					if (!isRoot && !isLeaf)
					{
						// x = iconRect.Left - level + 21. At level 2 with iconRect.Left = 36, the
						// icon is drawn at x = 55.
						demoImgG.DrawImage(this.expandedParentImage, iconRect.Left - level + iconSize, iconRect.Top + (iconSize / 2), iconSize, iconSize); // 扩展的文件夹
						demoImgG.DrawString(e.Node.Text, new Font("Verdana", 9, FontStyle.Regular), Brushes.Black, textRect);
					}
					// Every other selected node below level 1 is drawn as a leaf.
					else
					{
					// This branch also catches a selected top-level node, because the test above
					// excludes roots. Such a node gets the leaf icon rather than a root icon.
					demoImgG.DrawImage(this.leafImage, iconRect.Left - level + iconSize, iconRect.Top + (iconSize / 2), iconSize, iconSize); // 饰品
					demoImgG.DrawString(e.Node.Text, new Font("Verdana", 9, FontStyle.Regular), Brushes.Black, textRect);
					}
                }
            }
            else
            // 未被选中
            {
                // 没有父节点
                if (isRoot)
                {
					demoImgG.FillRectangle(Brushes.Transparent, iconRect);
					// The root icon is the same closed image whether or not the node is expanded.
					// Root text uses a larger 10-point font than the 9-point Consolas used for the
					// nested nodes below.
					demoImgG.DrawImage(this.rootCloseImage, iconRect.Left - level + iconSize, iconRect.Top + (iconSize / 2), iconSize, iconSize); // 箭头
					demoImgG.DrawString(e.Node.Text, new Font("微软雅黑", 10, FontStyle.Regular), Brushes.Black, textRect);
                }
                else
                // 有父节点
                {
                    // 有子节点
                    if (!isLeaf)
                    {
						// Unselected nested nodes that have children use the rootOpen image, not
						// the expandedParent image used for the same kind of node when selected.
						demoImgG.DrawImage(this.rootOpenImage, iconRect.Left - level + iconSize, iconRect.Top + (iconSize / 2), iconSize, iconSize); // 打开的文件夹
						demoImgG.DrawString(e.Node.Text, new Font("Consolas", 9, FontStyle.Regular), Brushes.Black, textRect);
                    }
					// Unselected non-root nodes without children.
					else
					{
					// Nested nodes without children are drawn with nodeCloseImage when unselected
					// and with leafImage when selected.
					demoImgG.DrawImage(this.nodeCloseImage, iconRect.Left - level + iconSize, iconRect.Top + (iconSize / 2), iconSize, iconSize); // 饰品
					demoImgG.DrawString(e.Node.Text, new Font("Consolas", 9, FontStyle.Regular), Brushes.Black, textRect);
					}
                }
            }

        }
        #endregion
    }
}
