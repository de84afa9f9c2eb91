using System.Collections.Generic;
using System.Windows.Forms;
using quoteLib.DrawType;

namespace GraphicsLib.trendBase
{
    /// <summary>
    /// 图表用的指标工具栏：指标选项卡、指标的当前值和用户画线表
    /// </summary>
    public partial class UCZiBiaoToolBar
    {
        /// <summary>选中的指标</summary>
        public class TabHolder
        {
            public string Leftguaiti = "BIAS";
        }

        public class LineParser
        {
            public int LineHight = 16;
        }

        /// <summary>
        /// 用户画线表：名称在 listBox1 中，FindTop 是选中的一条
        /// </summary>
        public class UserLineToolBar
        {
            private readonly UCZiBiaoToolBar owner;
            public readonly List<string> _tabString = new List<string>();
            public readonly List<UserLine> lines = new List<UserLine>();
            public readonly LineParser m_parser = new LineParser();
            public int FindTop = -1;

            public UserLineToolBar(UCZiBiaoToolBar owner)
            {
                this.owner = owner;
            }

            /// <summary>工具栏处在拖动画线状态时为 true</summary>
            public bool DragAble()
            {
                return owner.chart != null && owner.chart.UserLineDrawing;
            }

            public void Add(string name, UserLine line)
            {
                _tabString.Add(name);
                lines.Add(line);
                owner.listBox1.Items.Add(name);
                FindTop = _tabString.Count - 1;
            }

            /// <summary>
            /// 选中 FindTop 的画线，next 时先移到下一条
            /// </summary>
            public void Find(bool next)
            {
                if (next && FindTop < _tabString.Count - 1)
                    FindTop++;
                for (int i = 0; i < lines.Count; i++)
                    lines[i].Focused = i == FindTop;
            }

            /// <summary>
            /// 换页：清空画线表
            /// </summary>
            public void SheetSwitched()
            {
                _tabString.Clear();
                lines.Clear();
                owner.listBox1.Items.Clear();
                FindTop = -1;
            }

            /// <summary>
            /// 删除选中的画线，all 时全部删除
            /// </summary>
            public void Delete(bool all, bool redraw)
            {
                for (int i = lines.Count - 1; i >= 0; i--)
                {
                    if (!all && i != FindTop)
                        continue;
                    if (owner.chart != null)
                        owner.chart.RemoveUserLine(lines[i]);
                    lines.RemoveAt(i);
                    _tabString.RemoveAt(i);
                    owner.listBox1.Items.RemoveAt(i);
                }
                FindTop = _tabString.Count - 1;
                if (redraw && owner.chart != null)
                    owner.chart.ChartView.Invalidate();
            }
        }

        private readonly KlineControl chart;
        public readonly TabHolder tabHolder = new TabHolder();
        public readonly UserLineToolBar pToolBar;
        public readonly ListBox listBox1 = new ListBox { Height = 160 };
        /// <summary>各指标窗格的当前值，键是指标名</summary>
        public readonly Dictionary<string, List<indsInfo>> IndsInfo = new Dictionary<string, List<indsInfo>>();

        /// <summary>
        /// 图表的指标栏：选项卡是指标表中的指标，点选时换图表的指标
        /// </summary>
        public UCZiBiaoToolBar(KlineControl chart) : this()
        {
            this.chart = chart;
            pToolBar = new UserLineToolBar(this);
            Height = 40;
            Dock = DockStyle.Bottom;
            ForeColor = System.Drawing.Color.White;
            _tabs.Add(new TabStructure { name = "指标", TabKind = TabKind.isTitleButton_ZhiBiao, isVisible = true });
            foreach (List<string> row in new tab1Index().indexInfo)
                _tabs.Add(new TabStructure { name = row[0], TabKind = TabKind.isContentButton_ZhiBiao, isVisible = true, LeftMenuIndex = _tabs.Count });
            ClickTabItem += (subID, name) => chart.SetIndicAndReload(name);
            Reload();
        }

        /// <summary>
        /// 记下指标窗格的当前值
        /// </summary>
        public void SetIndsInfo(List<indsInfo> infos, string indiName)
        {
            IndsInfo[indiName] = infos;
        }
    }
}
