using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CalroVel.UI.Scroll;

namespace CalroVel.UI.Grid
{
    public partial class GridView
    {
        private GridViewCellStyle m_DefaultCellStyle;
        private int m_nColumnHeaderMergeCount;
        private bool m_bMultiSelect;

        /// <summary>
        /// 数据单元格的默认样式（字体、颜色、选中色、网格线色）
        /// </summary>
        public GridViewCellStyle DefaultCellStyle
        {
            get { return m_DefaultCellStyle; }
            set { m_DefaultCellStyle = value; }
        }

        /// <summary>
        /// 表头高度
        /// </summary>
        public int HeaderHeight
        {
            get { return panelHeader.Height; }
            set
            {
                panelHeader.Height = value;
                m_HeaderDefaultCellStyle.Height = value;
                m_LinearGradientBrush = new LinearGradientBrush(new Rectangle(0, 0, 1, Math.Max(1, value)), Color.FromArgb(200, 200, 200), m_HeaderDefaultCellStyle.BackColor, LinearGradientMode.Vertical);
            }
        }

        public int ColumnHeaderMergeCount
        {
            get { return m_nColumnHeaderMergeCount; }
            set { m_nColumnHeaderMergeCount = value; }
        }

        public bool MultiSelect
        {
            get { return m_bMultiSelect; }
            set { m_bMultiSelect = value; }
        }

        public object DataSource { get; set; }

        /// <summary>
        /// 选中的行
        /// </summary>
        public SelectedRowCollection SelectedRows
        {
            get
            {
                SelectedRowCollection rows = new SelectedRowCollection();
                if (m_SelectedIndex >= 0 && m_SelectedIndex < Rows.Count)
                {
                    rows.Add(Rows[m_SelectedIndex]);
                }
                return rows;
            }
        }

        /// <summary>
        /// 选中行的单元格，无选中行时为 null
        /// </summary>
        public CellCollection SelectedCells
        {
            get
            {
                SelectedRowCollection rows = SelectedRows;
                return rows.Count > 0 ? rows[0].Cells : null;
            }
        }

        /// <summary>
        /// 按当前列新建的一行
        /// </summary>
        public Row Row()
        {
            return new Row(this);
        }

        /// <summary>
        /// 表格坐标处的行号，表头或行外为 -1
        /// </summary>
        public HitTestInfo HitTest(int x, int y)
        {
            int rowIndex = -1;
            int contentY = y - panelContainer.Top + verticalScroll.Value;
            if (y >= panelContainer.Top && Rows.Count > 0 && contentY / Rows[0].Height < Rows.Count)
            {
                rowIndex = contentY / Rows[0].Height;
            }
            return new HitTestInfo(rowIndex);
        }

        /// <summary>
        /// 选中一行并引发 SelectedIndexChanged
        /// </summary>
        public void Select(int index)
        {
            m_SelectedIndex = index;
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(m_SelectedIndex, EventArgs.Empty);
            }
            Refresh();
        }

        public void ClearSelect()
        {
            m_SelectedIndex = -1;
            Refresh();
        }

        public void ClearSelected()
        {
            ClearSelect();
        }

        public void ClearCurrentCell()
        {
            ClearSelect();
        }

        /// <summary>
        /// 滚动到以该行为首行
        /// </summary>
        public int FirstDisplayedScrollingRowIndex
        {
            get { return Rows.Count > 0 ? verticalScroll.Value / Rows[0].Height : 0; }
            set
            {
                verticalScroll.Value = Rows.Count > 0 ? value * Rows[0].Height : 0;
            }
        }

        private void PanelHeader_Paint(object sender, PaintEventArgs e)
        {
            if (m_bUseHeaderLinearGradientStyle)
            {
                e.Graphics.FillRectangle(m_LinearGradientBrush, panelHeader.ClientRectangle);
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(m_HeaderDefaultCellStyle.BackColor))
                {
                    e.Graphics.FillRectangle(brush, panelHeader.ClientRectangle);
                }
            }
            if (m_bHeadersVisible)
            {
                DrawHeader(0, e.Graphics);
            }
            if (m_bShowHeaderBorder)
            {
                e.Graphics.DrawLine(m_penBorder, 0, panelHeader.Height - 1, panelHeader.Width, panelHeader.Height - 1);
            }
        }

        private void GridView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (verticalScroll.Visible)
            {
                verticalScroll.Scroll(e.Delta > 0 ? Direction.Up : Direction.Down);
            }
        }

        /// <summary>
        /// Mouse arguments of the content panel in the grid's own coordinates.
        /// </summary>
        private MouseEventArgs ToGridEventArgs(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + panelContainer.Left, e.Y + panelContainer.Top, e.Delta);
        }

        public class HitTestInfo
        {
            public HitTestInfo(int rowIndex)
            {
                RowIndex = rowIndex;
            }

            public int RowIndex { get; private set; }
        }
    }

    /// <summary>
    /// 选中行集合
    /// </summary>
    public class SelectedRowCollection : List<Row>
    {
        public int Length
        {
            get { return Count; }
        }
    }
}
