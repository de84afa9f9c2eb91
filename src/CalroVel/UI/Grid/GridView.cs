/*
 * Draws an owner-painted grid with a header strip above a data panel, keeping its columns, rows
 * and header row in collections that the constructor builds. Painting drives the layout. Before
 * drawing, the control and the data panel each recompute the scroll bars from the column widths
 * and the row count. When columns are fixed, the data panel draws each row twice so those columns
 * stay put while the rest scroll. Header mouse handlers track a left-drag that changes one
 * column's width and raise ColumnWidthChanged at press and release, and clicks on the data panel
 * toggle the selected row and raise SelectedIndexChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CalroVel.UI.Scroll;

namespace CalroVel.UI.Grid
{
    public partial class GridView : Control
    {
        // Events
        public event dgColumnWidthChaned ColumnWidthChanged;

        // Fields
        public object objLock;
        /// <summary>
        /// Shared by every header cell. DrawHeader overwrites its Alignment for each column it
        /// draws, so after a paint it holds the alignment of the last column drawn.
        /// </summary>
        private StringFormat DefaultDataCellStringForma;
        /// <summary>
        /// A public delegate field, not an event, so callers can assign it directly.
        /// PanelContainer_MouseDown invokes it with the new row index boxed as the sender.
        /// </summary>
        public EventHandler SelectedIndexChanged; //选中索引改变事件定义
        private ColumnCollection m_Columns; //列集合
        private RowCollection m_Rows;
        private Row m_Header;
        private bool m_bHeadersVisible;
        private bool m_bUseHeaderLinearGradientStyle;
        /// <summary>
        /// -1 means no row is selected. Clicking the selected row again on the data panel sets it
        /// back to -1.
        /// </summary>
        private int m_SelectedIndex;
        private GridViewCellStyle m_HeaderDefaultCellStyle;
        private int m_nColumnMargin;
        private bool m_bShowHorizontalScroll;
        private bool m_bShowVerticalScroll;
        private bool m_bAlwaysShowHorizontalScroll;
        private bool m_bAlwaysShowVerticalScroll;
        private bool m_bShowHorizontalLine;
        private bool m_bShowVerticalLine;
        private bool m_bShowSelection;
        private bool m_bShowBorder;
        private bool m_bShowHeaderBorder;
        private Color m_BorderColor;
        private bool m_bRefreshContentPanel;
        private Pen m_penBorder;
        private SolidBrush m_BkBrushSelected;
        private SolidBrush m_BkBrushHover;
        private Pen m_penSelected;
        private LinearGradientBrush m_LinearGradientBrush;
        private ColorBlend m_ColorBlend;
        /// <summary>
        /// (-1,-1) means no header drag is under way. MouseDown records the press point, MouseUp
        /// resets it, and MouseMove changes widths only while X is not negative.
        /// </summary>
        private Point m_LastPos;
        /// <summary>
        /// Number of leading columns that stay in place while the others scroll. Reading either
        /// content-size property clamps it into 0..Columns.Count and stores the result.
        /// </summary>
        private int m_nFixedColumnCount;
        private bool m_bAutoResizeColumns;
        /// <summary>
        /// Drag mode: 1 from a header press until release, which sets it back to 0.
        /// </summary>
        private int dd;
        /// <summary>
        /// Column position returned by GetColumnIndexAt at press time. That position counts only
        /// columns with non-negative width, so it matches a Columns position when no column is
        /// narrower than zero.
        /// </summary>
        private int ddLeftPos;
        private int ddTriggerColumn;
        private int ddWidth;
        private int ddWidthMax;
        private Pen m_CursorSplitLine;

        //构建方法
        public GridView()
        {
            // The designer part must run first, because InitializeGrid attaches handlers to the
            // panels and scroll bars that InitializeComponent creates.
            InitializeComponent();
            InitializeGrid();
        }

        private void InitializeGrid()
        {
            // The control paints itself, without a separate background erase, into a buffer; the
            // Paint handlers attached below do all the drawing.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            m_bHeadersVisible = true;
            // Nothing is selected until a row is clicked.
            m_SelectedIndex = -1;
            m_nColumnMargin = 3;
            objLock = new object();
            m_bUseHeaderLinearGradientStyle = true;
            m_Columns = new ColumnCollection(this);
            m_Rows = new RowCollection(this);
            m_Header = new Row(this);
            // The header row takes header styling and cannot be picked by a click.
            m_Header.UseHeaderStyle = true;
           
            m_Header.CanUserSelect = false;
            // NoClip lets header text that is wider than its column draw past the layout point.
            DefaultDataCellStringForma = new StringFormat(StringFormatFlags.NoClip);
            m_HeaderDefaultCellStyle = new GridViewCellStyle();
            m_HeaderDefaultCellStyle.Alignment = GridViewContentAlignment.MiddleCenter;
            m_HeaderDefaultCellStyle.BackColor = Color.FromArgb(170, 170, 170);
            m_HeaderDefaultCellStyle.ForeColor = Color.Black;
            // Press, move and release on the header panel together form one column-resize drag.
            panelHeader.MouseDown += new MouseEventHandler(PanelHeader_MouseDown);
            panelHeader.MouseMove += new MouseEventHandler(PanelHeader_MouseMove);
            panelHeader.MouseUp += new MouseEventHandler(PanelHeader_MouseUp);
            Paint += new PaintEventHandler(GridView_Paint);
            panelContainer.Paint += new PaintEventHandler(PanelContainer_Paint);
            panelHeader.Paint += new PaintEventHandler(PanelHeader_Paint);
            panelContainer.MouseDown += new MouseEventHandler(PanelContainer_MouseDown);
            // Double-clicks on the data panel are re-raised as the grid's own double-click, after
            // their arguments pass through ToGridEventArgs.
            panelContainer.MouseDoubleClick += (sender, e) => OnMouseDoubleClick(ToGridEventArgs(e));
            // The wheel is handled the same way whether the data panel or the control itself
            // receives it.
            panelContainer.MouseWheel += new MouseEventHandler(GridView_MouseWheel);
            MouseWheel += new MouseEventHandler(GridView_MouseWheel);
            // Both bars share one handler, so moving either one repaints the grid.
            horizontalScroll.ValueChanged += new EventHandler(Scroll_ValueChanged);
            verticalScroll.ValueChanged += new EventHandler(Scroll_ValueChanged);
            m_LastPos = new Point(-1, -1);
            // Copies the control's Font as it is at construction time.
            m_HeaderDefaultCellStyle.Font = Font;
            // Taken from the header panel's height, which the designer sets to 20.
            HeaderHeight = panelHeader.Height;
            // Data cells default to white text on black, with dark grey for the selection and the
            // grid lines.
            m_DefaultCellStyle = new GridViewCellStyle { Alignment = GridViewContentAlignment.MiddleCenter, BackColor = Color.Black, ForeColor = Color.White, SelectionBackColor = Color.FromArgb(64, 64, 64), LineColor = Color.FromArgb(48, 48, 48) };
            // The ScrollStyle setter passes the same style to both bars.
            ScrollStyle = ScrollStyle.Hoz | ScrollStyle.Vert;
            m_nFixedColumnCount = 0;
            m_bShowHorizontalScroll = true;
            m_bShowVerticalScroll = true;
            // With the Always flags on, the bars stay visible even when the content fits;
            // auto-resize still hides the horizontal one.
            m_bAlwaysShowHorizontalScroll = true;
            m_bAlwaysShowVerticalScroll = true;
            m_bShowHorizontalLine = true;
            m_bShowVerticalLine = true;
            m_bShowSelection = true;
            m_bShowBorder = true;
            m_bShowHeaderBorder = true;
            m_BorderColor = Color.FromArgb(112, 174, 216);
            // The BorderColor setter recolours this pen in place, so it must exist before that
            // property is used.
            m_penBorder = new Pen(m_BorderColor);
            // Docked children are inset by this padding, which keeps them off the 1-pixel border
            // that GridView_Paint draws at the control's edge.
            Padding = new Padding(1);
            // While this is on, UpdateScrollBars keeps the horizontal bar hidden.
            m_bAutoResizeColumns = true;
            
        }

        #region 属性和方法
        //columns 属性和方法 Columns
        [EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ColumnCollection Columns
        {
            get
            {
                return m_Columns;
            }
        }
        //为rows 添加属性和方法 Rows
        [EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public RowCollection Rows
        {
            get
            {
                return m_Rows;
            }
        }
        //行数
        public int RowCount
        {
            get
            {
                return m_Rows.Count;
            }
        }
        //列数
        public int ColumnCount
        {
            get
            {
                return Columns.Count;
            }
        }
        //头部
        [EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Row Header
        {
            get
            {
                return m_Header;
            }
        }
        //头部是否显示
        public bool HeadersVisible
        {
            get
            {
                return m_bHeadersVisible;
            }
            set
            {
                m_bHeadersVisible = value;
            }
        }
        //头部风格
        public bool UseHeaderLinearGradientStyle
        {
            get
            {
                return m_bUseHeaderLinearGradientStyle;
            }
            set
            {
                m_bUseHeaderLinearGradientStyle = value;
            }
        }
        /// <summary>
        /// 选中索引
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return m_SelectedIndex;
            }
            set
            {
                // Setting this neither repaints nor raises SelectedIndexChanged; call UpdateView
                // or Refresh to show the change.
                m_SelectedIndex = value;
            }
        }
        /// <summary>
        /// 列间距
        /// </summary>
        public int ColumnMargin
        {
            get
            {
                return m_nColumnMargin;
            }
            set
            {
                m_nColumnMargin = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
        public GridViewCellStyle DefaultHeaderCellStyle
        {
            get
            {
                return m_HeaderDefaultCellStyle;
            }
            set
            {
                m_HeaderDefaultCellStyle = value;
            }
        }
        public int FixedColumnCount
        {
            get
            {
                return m_nFixedColumnCount;
            }
            set
            {
                // Any value is stored as given and is clamped when a content-size property is next
                // read. For example, 7 with 4 columns becomes 4, and -2 becomes 0.
                m_nFixedColumnCount = value;
            }
        }
        public bool ShowHorizontalScroll
        {
            get
            {
                return m_bShowHorizontalScroll;
            }
            set
            {
                m_bShowHorizontalScroll = value;
            }
        }
        public bool ShowVerticalScroll
        {
            get
            {
                return m_bShowVerticalScroll;
            }
            set
            {
                m_bShowVerticalScroll = value;
            }
        }
        /// <summary>
        /// The Always flags keep a bar shown when its content fits. The Show flags count only when
        /// the content overflows; UpdateScrollBars reads both at each paint.
        /// </summary>
        public bool AlwaysShowHorizontalScroll
        {
            get
            {
                return m_bAlwaysShowHorizontalScroll;
            }
            set
            {
                m_bAlwaysShowHorizontalScroll = value;
            }
        }
        public bool AlwaysShowVerticalScroll
        {
            get
            {
                return m_bAlwaysShowVerticalScroll;
            }
            set
            {
                m_bAlwaysShowVerticalScroll = value;
            }
        }
        public bool ShowHorizontalLine
        {
            get
            {
                return m_bShowHorizontalLine;
            }
            set
            {
                m_bShowHorizontalLine = value;
            }
        }
        public bool ShowVerticalLine
        {
            get
            {
                return m_bShowVerticalLine;
            }
            set
            {
                m_bShowVerticalLine = value;
            }
        }
        public bool ShowSelectionLine
        {
            get
            {
                return m_bShowSelection;
            }
            set
            {
                m_bShowSelection = value;
            }
        }
        public bool ShowBorder
        {
            get
            {
                return m_bShowBorder;
            }
            set
            {
                m_bShowBorder = value;
            }
        }
        public bool ShowHeaderBorder
        {
            get
            {
                return m_bShowHeaderBorder;
            }
            set
            {
                m_bShowHeaderBorder = value;
            }
        }
        public Color BorderColor
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                m_BorderColor = value;
                // The pen is recoloured rather than replaced, so the border and header lines use
                // the new colour at the next paint.
                m_penBorder.Color = value;
            }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollStyle ScrollStyle
        {
            get
            {
                // Both bars receive the same style, so the vertical bar's value stands for both.
                return verticalScroll.ScrollStyle;
            }
            set
            {
                verticalScroll.ScrollStyle = value;
                horizontalScroll.ScrollStyle = value;
            }
        }

        /// <summary>
        /// 关闭/开启自动列宽调整
        /// </summary>
        public bool AutoResizeColumn
        {
            get
            {
                return m_bAutoResizeColumns;
            }
            set
            {
                m_bAutoResizeColumns = value;
            }
        }

        #endregion
        //重绘
        protected override void OnPaint(PaintEventArgs pe)
        {
            // The drawing is done by the Paint handlers attached in InitializeGrid, which
            // base.OnPaint raises.
            base.OnPaint(pe);
        }

        //移除某一列
        public void RemoveColumnAt(int ColumnIndex)
        {
            Column column = Columns[ColumnIndex];
            if (Columns.Contains(column))
            {
                column.Index = -1;
                // The rows find the column's cells while it is still in Columns, then it is removed.
                foreach (Row row in m_Rows)
                {
                    // Each row drops the cell at the same position as the column, so a row's cells
                    // are expected to follow column order.
                    if (row.Contains(column))
                        row.RemoveAt(ColumnIndex);
                }
                // The column leaves Columns only after every row has dropped its cell.
                Columns.Remove(column);
            }
        }
        //绘制行
        private void DrawRow(Graphics g, Row row, float x, float y, int Width, int nFixedIndex)
        {
            // Cells are placed left to right from x, each as wide as its column. left advances
            // only for a cell that is drawn, so a skipped cell leaves no gap.
            float left = x;
            foreach (Cell cell in row)
            {
                // Cells whose column is no longer in Columns, has zero width or is hidden take no
                // space and are skipped.
                if (Columns.Contains(cell.OwnerColumn) && (Columns[cell.OwnerColumn.Index].Width > 0) && cell.Visible)
                {
                    RectangleF bounds;
                    // Columns before nFixedIndex are drawn whatever Width is. A later cell whose
                    // left edge has reached Width is skipped without advancing left, so every cell
                    // after it is skipped too.
                    if (cell.OwnerColumn.Index < nFixedIndex)
                    {
                        bounds = new RectangleF(left, y, Columns[cell.OwnerColumn.Index].Width, row.Height);
                        // The clip keeps vxal98kQFH's drawing inside the cell. ResetClip then
                        // clears the clip for the next cell, which also drops any clip the caller
                        // had set.
                        g.IntersectClip(bounds);
                        cell.vxal98kQFH(g, bounds);
                        g.ResetClip();
                        left += Columns[cell.OwnerColumn.Index].Width;
                        continue;
                    }
                    if (left < Width)
                    {
                        bounds = new RectangleF(left, y, Columns[cell.OwnerColumn.Index].Width, row.Height);
                        g.IntersectClip(bounds);
                        cell.vxal98kQFH(g, bounds);
                        g.ResetClip();
                        left += Columns[cell.OwnerColumn.Index].Width;
                    }
                }
            }
        }
        //鼠标点击  设置指针形状等
        private void PanelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            // A press anywhere over a column, not only near its edge, starts resizing that column.
            int nIndex = GetColumnIndexAt(e.Location.X);
            if (nIndex >= 0)
            {
                Cursor = Cursors.Default;
                m_LastPos = e.Location;
                dd = 1;
                ddLeftPos = nIndex;
                // At the start of a drag, subscribers receive the column position and the press
                // point; MouseUp later sends -1.
                if (ColumnWidthChanged != null)
                    ColumnWidthChanged(nIndex, e.Location);
            }

        }

        //鼠标移动
        private void PanelHeader_MouseMove(object sender, MouseEventArgs e)
        {
            // With no button held, the handler only sets the cursor: a split cursor over any
            // column, the default one elsewhere.
            if (e.Button == MouseButtons.None)
            {
                if (GetColumnIndexAt(e.Location.X) >= 0)
                    Cursor = Cursors.VSplit;
                else
                    Cursor = Cursors.Default;
            }
            else
            {
                int nWidth;
                if ((e.Button == MouseButtons.Left) && (m_LastPos.X >= 0))
                {
                    if (!AutoResizeColumn)
                    {

                        // The movement since the last recorded point is added to the column width,
                        // which never goes below zero. For example, a 120-wide column dragged from
                        // X=200 to X=185 becomes 105.
                        nWidth = e.Location.X - m_LastPos.X;
                        if (nWidth != 0)
                        {
                            if (dd == 1)
                            {
                                Columns[ddLeftPos].Width = Math.Max(0, Columns[ddLeftPos].Width + nWidth);
                                ddWidth += Columns[ddLeftPos].Width;
                                ddWidth *= 10;
                                ddWidth /= 10;
                            }

                            // The reference point moves only after a real movement, so the next
                            // change is measured from here.
                            m_LastPos = e.Location;
                        }
                        // Repaints on every move so the new width shows during the drag.
                        Refresh();
                    }
                    else
                    {
                        // This branch changes the width in the same way as the one above.
                        nWidth = e.Location.X - m_LastPos.X;
                        if (nWidth != 0)
                        {
                            if (dd == 1)
                            {
                                Columns[ddLeftPos].Width = Math.Max(0, Columns[ddLeftPos].Width + nWidth);
                                ddWidth += Columns[ddLeftPos].Width;
                                ddWidth *= 10;
                                ddWidth /= 10;
                            }
                            else if (dd == 2)
                            {
                                ddWidth += Columns[ddTriggerColumn - 1].Width;
                                ddWidth *= 10;
                                ddWidth /= 10;
                            }
                            m_LastPos = e.Location;
                        }
                        Refresh();
                    }
                }

            }

        }
        //鼠标弹起
        private void PanelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (m_LastPos.X >= 0))
            {
                // Resetting the point ends the drag, so later moves change no width; subscribers
                // then receive -1.
                m_LastPos = new Point(-1, -1);
                dd = 0;
                if (ColumnWidthChanged != null)
                    ColumnWidthChanged(-1, e.Location);
            }
        }
        #region 计算方法
        private int DrawHeader(int offset, Graphics g)
        {
            // left adds up column widths in unscrolled coordinates. Drawing positions subtract the
            // horizontal scroll value, so the header moves with the data.
            int left = 0;
            int index = 0;
            foreach (Column column in Columns)
            {
                // Negative-width and hidden columns are neither drawn nor counted. The return value
                // is the total width of the rest. Passing a null Graphics only computes that total,
                // which ScrollToColumn relies on.
                if (column.Width < 0 || !column.Visible)
                    continue;
                if (g != null)
                {
                    // The measured text size puts the drawing origin at the centre offset of the
                    // column's header cell.
                    SizeF textSize = g.MeasureString(column.HeaderText, column.HeaderStyle.Font);
                    switch (column.HeaderStyle.Alignment)
                    {
                        case GridViewContentAlignment.TopLeft:
                        case GridViewContentAlignment.MiddleLeft:
                        case GridViewContentAlignment.BottomLeft:
                            DefaultDataCellStringForma.Alignment = StringAlignment.Near;
                            break;
                        case GridViewContentAlignment.TopCenter:
                        case GridViewContentAlignment.MiddleCenter:
                        case GridViewContentAlignment.BottomCenter:
                            DefaultDataCellStringForma.Alignment = StringAlignment.Center;
                            break;
                        case GridViewContentAlignment.TopRight:
                        case GridViewContentAlignment.MiddleRight:
                        case GridViewContentAlignment.BottomRight:
                            DefaultDataCellStringForma.Alignment = StringAlignment.Far;
                            break;
                    }
                    // For example, a column at left 200 that is 100 wide, with text 40 wide and a
                    // scroll value of 30, gets x = 200 + 30 - 30 = 200.
                    g.DrawString(column.HeaderText, column.HeaderStyle.Font, new SolidBrush(column.HeaderStyle.ForeColor), left + ((column.Width - textSize.Width) / 2f) - horizontalScroll.Value, (column.HeaderStyle.Height - textSize.Height) / 2f, DefaultDataCellStringForma);
                    if (m_LastPos.X == column.Index)
                        g.FillRectangle(m_LinearGradientBrush, left, 0, column.Width, column.HeaderStyle.Height);
                    // The right edge of the last column gets a border-coloured line, shifted by
                    // the scroll value like the text.
                    if ((column.Index == Columns.Count - 1) && ShowVerticalLine)
                        g.DrawLine(m_penBorder, (left + column.Width) - horizontalScroll.Value, -1, (left + column.Width) - horizontalScroll.Value, column.HeaderStyle.Height);
                    if (ShowVerticalLine && (column.Index == (Columns.Count - 1)))
                        g.DrawLine(m_penBorder, (left + column.Width) - horizontalScroll.Value, -1, (left + column.Width) - horizontalScroll.Value, column.HeaderStyle.Height);
                }
                // left grows even when g is null, which is how the total is computed without
                // drawing.
                left += column.Width;
                index++;
            }
            return left;
        }

        private int GetColumnIndexAt(int x)
        {
            // Columns are walked in unscrolled coordinates, and both ends of a column count as
            // inside it. With widths 80 and 60, x=80 gives 0, x=81 gives 1 and x=141 gives -1.
            // Unlike DrawHeader, hidden columns are counted.
            int left = 0;
            int index = 0;
            foreach (Column column in Columns)
            {
                if (column.Width < 0)
                    continue;
                if ((x >= left) && (x <= (column.Width + left)))
                    return index;
                left += column.Width;
                index++;
            }
            return -1;
        }
        #endregion

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Up and Down are consumed here and only repaint; they leave SelectedIndex unchanged.
            if (keyData == Keys.Up)
            {
                UpdateView(true);
                return true;
            }
            if (keyData == Keys.Down)
            {
                UpdateView(true);
                return true;
            }
            // Any other key gets the default dialog-key handling.
            return base.ProcessDialogKey(keyData);
        }

        //刷新数据
        public void UpdateData()
        {
            // The flag marks the content for redrawing; Refresh invalidates and repaints at once.
            m_bRefreshContentPanel = true;
            Refresh();
        }
        //刷新页面
        public void UpdateView(bool HorizontalLeftFromFixedColumRight = true)
        {
            // Marks the content for redrawing and repaints at once, just as UpdateData does.
            m_bRefreshContentPanel = true;
            Refresh();
        }

        public int FixedHorizontalContentSize
        {
            get
            {
                // Adds up the widths of the first m_nFixedColumnCount columns after clamping the
                // count. For example, widths 50, 70 and 90 with two fixed columns give 120.
                int fixedWidth = 0;
                int fixedIndex = 0;
                int restWidth = 0;
                int restIndex = 0;
                if ((m_nFixedColumnCount > Columns.Count) || (m_nFixedColumnCount < 0))
                    m_nFixedColumnCount = Math.Max(0, Math.Min(m_nFixedColumnCount, Columns.Count));
                foreach (Column column in Columns)
                {
                    if (fixedIndex < m_nFixedColumnCount)
                        fixedWidth += column.Width;
                    fixedIndex++;
                }
                foreach (Column column in Columns)
                {
                    if (restIndex >= m_nFixedColumnCount)
                        restWidth += column.Width;
                    restIndex++;
                }
                return fixedWidth;
            }
        }

        public int HorizontalContentSize
        {
            get
            {
                // Adds up the widths of the columns after the fixed ones, using the same clamp.
                // Widths 50, 70 and 90 with two fixed columns give 90. Hidden columns count here,
                // unlike in DrawHeader.
                int fixedWidth = 0;
                int fixedIndex = 0;
                int restWidth = 0;
                int restIndex = 0;
                if ((m_nFixedColumnCount > Columns.Count) || (m_nFixedColumnCount < 0))
                    m_nFixedColumnCount = Math.Max(0, Math.Min(m_nFixedColumnCount, Columns.Count));
                foreach (Column column in Columns)
                {
                    if (fixedIndex < m_nFixedColumnCount)
                        fixedWidth += column.Width;
                    fixedIndex++;
                }
                foreach (Column column in Columns)
                {
                    if (restIndex >= m_nFixedColumnCount)
                        restWidth += column.Width;
                    restIndex++;
                }
                return restWidth;
            }
        }

        public int HorizontalContentLocation
        {
            get
            {
                return horizontalScroll.Value;
            }
            set
            {
                horizontalScroll.Value = value;
            }
        }
        /// <summary>
        /// 滚动条值改变事件
        /// </summary>
        private void Scroll_ValueChanged(object sender, EventArgs e)
        {
            // PanelContainer_Paint reads the new Value of each bar to offset the rows and the
            // scrolling columns.
            m_bRefreshContentPanel = true;
            Refresh();
        }

        #region 计算水平垂直方向方法
        private void UpdateScrollBars()
        {
            m_bRefreshContentPanel = true;
            // Only the scrolling columns share the data panel, so the horizontal container size is
            // the panel width less the width of the fixed columns.
            horizontalScroll.m_ContainerSize = panelContainer.Width - FixedHorizontalContentSize;


            // When columns resize automatically, the horizontal bar is hidden whatever the flags
            // decide; each bar's visibility is set once, so a paint does not toggle it.
            // Only the non-fixed columns scroll, so their width is compared with the space left
            // after the fixed ones. For example, with a 440 container and 100 of fixed columns,
            // 500 of scrolling columns exceeds 340, so the content size becomes 500.
            if (HorizontalContentSize > panelContainer.Width - FixedHorizontalContentSize)
            {
                horizontalScroll.m_ContentSize = HorizontalContentSize;
                horizontalScroll.Visible = (m_bAlwaysShowHorizontalScroll | m_bShowHorizontalScroll) && !m_bAutoResizeColumns;
                if (horizontalScroll.Visible)
                    horizontalScroll.InitSize(horizontalScroll.m_ContentSize, horizontalScroll.m_ContainerSize, horizontalScroll.Value);
            }
            else
            {
                horizontalScroll.m_ContentSize = panelContainer.Width - FixedHorizontalContentSize;
                horizontalScroll.Visible = m_bAlwaysShowHorizontalScroll && !m_bAutoResizeColumns;
            }
            // Rows[0].Height must not be zero here. For example, a 350-high bar with 25-high rows
            // fits 14, so 15 rows give a content size of 375.
            if (RowCount > 0 && RowCount > verticalScroll.Height / Rows[0].Height)
            {
                verticalScroll.m_ContentSize = RowCount * Rows[0].Height;
                verticalScroll.Visible = m_bAlwaysShowVerticalScroll | m_bShowVerticalScroll;
                verticalScroll.InitSize(verticalScroll.m_ContentSize, panelContainer.Height, verticalScroll.Value);
            }
            else
            {
                // When every row fits, the bar returns to the top, so a scrolled view snaps back
                // once enough rows are removed.
                verticalScroll.m_ContentSize = panelContainer.Height;
                verticalScroll.Visible = m_bAlwaysShowVerticalScroll;
                verticalScroll.Value = 0;
            }
        }
        private void SetHorizontalOffset(int index)
        {
            if (FixedColumnCount > 0)
                horizontalScroll.Value = Columns[index].Width;
            else
                horizontalScroll.Value = -1;
        }

        private void ScrollToColumn(int index)
        {
            // Starts from the total header width when columns are fixed and from 0 otherwise. It
            // then adds the width of each column before index, clamping one unit at a time into
            // 0..(content size - container size). With no fixed columns, widths 100 and 80,
            // content 500 and container 340, index 2 gives 160, not 180.
            if (FixedColumnCount > 0)
                horizontalScroll.Value = DrawHeader(0, null);
            else
                horizontalScroll.Value = 0;
            for (int i = 0; i < index; i++)
            {
                horizontalScroll.Value += Columns[i].Width;
                while (horizontalScroll.Value > (horizontalScroll.m_ContentSize - horizontalScroll.m_ContainerSize))
                    horizontalScroll.Value--;
                while (horizontalScroll.Value < 0)
                    horizontalScroll.Value++;
            }
        }
        #endregion
        //绘制控件
        private void GridView_Paint(object sender, PaintEventArgs e)
        {
            // The scroll bars are recalculated at every paint of the control, before the border is
            // drawn inside the 1-pixel padding.
            UpdateScrollBars();
            if (m_bShowBorder)
                e.Graphics.DrawRectangle(m_penBorder, 0, 0, Width - 1, Height - 1);
        }
        //重绘柜体
        private void PanelContainer_Paint(object sender, PaintEventArgs e)
        {
            int rowIndex = 0;
            int nScrollWidth = horizontalScroll.m_ScrollWidth;
            Padding padding = new Padding(0, 0, 0, 0);
            // The padding below reserves the horizontal bar's m_ScrollWidth, plus the vertical
            // bar's width and 3 more when the vertical bar is visible.
            UpdateScrollBars();
            if (verticalScroll.Visible)
                nScrollWidth += verticalScroll.m_ScrollWidth + 3;
            panelContainer.AutoScroll = true;
            padding.Right = nScrollWidth;
            panelContainer.Padding = padding;
            // Both virtual sizes add the width of the fixed columns to the scrolling content and
            // to the panel.
            horizontalScroll.m_VirtualContentSize = HorizontalContentSize + FixedHorizontalContentSize;
            horizontalScroll.m_VirtualContainerSize = panelContainer.Width + FixedHorizontalContentSize;

            // Rows are placed at fixed 25-pixel steps, so row 3 starts at y = 75 whatever
            // row.Height is, less the vertical scroll position. Every row scrolls; its fixed
            // columns are then drawn again unscrolled over the left edge (width 0 stops the rest).
            foreach (Row row in Rows)
            {
                // In this pass, a cell is skipped once its left edge reaches the fixed width plus
                // nScrollWidth less 16.
                DrawRow(e.Graphics, row, -horizontalScroll.Value, 25 * rowIndex - verticalScroll.Value, FixedHorizontalContentSize + (nScrollWidth - 16), m_nFixedColumnCount);
                if (m_nFixedColumnCount > 0)
                    DrawRow(e.Graphics, row, 0, 25 * rowIndex - verticalScroll.Value, 0, m_nFixedColumnCount);
                rowIndex++;
            }
        }
        //鼠标点击方法
        private void PanelContainer_MouseDown(object sender, MouseEventArgs e)
        {
            // Row hit-testing divides Y by the first row's height, so it assumes every row is that
            // tall. For example, Y = 53 with 25-pixel rows gives row 2. With no rows the result is
            // -1 and the click is ignored. The vertical scroll position is added first.
            Focus();
            int nHitTest = (Rows.Count > 0) ? (e.Location.Y + verticalScroll.Value) / Rows[0].Height : -1;

            if (nHitTest >= 0)
            {
                // Clicking the selected row again clears the selection without raising
                // SelectedIndexChanged.
                if (nHitTest == m_SelectedIndex)
                {
                    m_SelectedIndex = -1;
                    Refresh();
                }
                else
                {
                    // A row past the end, a disabled row or a row that cannot be selected keeps
                    // the current selection, but the grid still repaints.
                    if (nHitTest + 1 <= Rows.Count && Rows[nHitTest].Enabled && Rows[nHitTest].CanUserSelect)
                    {
                        m_SelectedIndex = nHitTest;
                        
                        if (SelectedIndexChanged != null)
                        {
                            SelectedIndexChanged(m_SelectedIndex, e);
                        }
                    }
                    Refresh();
                }
            }
            // Every click on the data panel reaches the grid's own MouseDown, after any change to
            // the selection.
            OnMouseDown(ToGridEventArgs(e));
        }
    }
}
