/*
 * Wraps a drop-down list as a cycle picker. The list shows Chinese cycle names, and the CycleType
 * property converts between the shown name and a CycleType through two parallel arrays. Reading
 * maps the current text back and falls back to Day. Writing selects the matching item, or does
 * nothing if there is none. Each selection change raises ChangeCycleEvent with the resolved cycle.
 * Names put in through Items must match entries of Names, or reads return Day.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalroVel.UI;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    public delegate void CycleEvent(CycleType cycleType);
}

namespace CalroVel.Engine.GoldTrade.View.NTControl.NTQueryControl
{
    /// <summary>
    /// 周期选择框：下拉框 DDCB 列出周期，选中时引发 ChangeCycleEvent
    /// </summary>
    public class QCoboBoxControl : UserControl, IQControl<CycleType>
    {
        /// <summary>
        /// Names and Cycles are parallel arrays: the name at index i stands for the cycle at index
        /// i, so both must change together. For example, "5分" is at index 2 and maps to Mins5.
        /// </summary>
        private static readonly string[] Names = { "分时", "1分", "5分", "15分", "30分", "60分", "120分", "日线", "周线", "月线" };
        private static readonly CycleType[] Cycles = { CycleType.Minute, CycleType.Mins1, CycleType.Mins5, CycleType.Mins15, CycleType.Mins30, CycleType.Mins60, CycleType.Mins120, CycleType.Day, CycleType.Week, CycleType.Month };
        /// <summary>
        /// This flag is set on the first read of Items, and after that the default names are never
        /// loaded again.
        /// </summary>
        private bool customItems;

        public readonly NTComboBox DDCB = new NTComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };

        public event CycleEvent ChangeCycleEvent;

        public int ActionIndex { get; set; }
        public object DataSource { get; set; }
        public bool IsSave { get; set; }
        public string QueryField { get; set; }
        public Color StyleColor { get; set; }
        public int SystemID { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool RefreshWhenSlipping { get; set; }
        public string DescriptionText { get; set; }

        public QCoboBoxControl()
        {
            DDCB.Items.AddRange(Names);
            // The daily cycle is selected before the handler below is attached, so this first
            // selection raises no ChangeCycleEvent.
            DDCB.SelectedIndex = Array.IndexOf(Names, "日线");
            DDCB.SelectedIndexChanged += delegate { CycleTypeChanged(); };
            Controls.Add(DDCB);
            Height = DDCB.Height;
        }

        public ComboBoxStyle DropDownStyle
        {
            get { return DDCB.DropDownStyle; }
            set { DDCB.DropDownStyle = value; }
        }

        /// <summary>周期名表；第一次从外面取时换掉默认的全部周期</summary>
        public ComboBox.ObjectCollection Items
        {
            get
            {
                if (!customItems)
                {
                    customItems = true;
                    DDCB.Items.Clear();
                }
                return DDCB.Items;
            }
        }

        /// <summary>选中的周期（按周期名）；设为列表中没有的周期时不变</summary>
        public CycleType CycleType
        {
            get
            {
                // The lookup uses the shown text, not the selected index, so a custom item list in
                // a different order still maps correctly. Unknown or empty text yields Day.
                int index = Array.IndexOf(Names, DDCB.Text);
                return index < 0 ? CycleType.Day : Cycles[index];
            }
            set
            {
                int cycle = Array.IndexOf(Cycles, value);
                // There are two lookups: from the cycle to its name, then from the name to its
                // position in the current items. That position can differ from Names once Items
                // has been replaced. A cycle missing from either lookup leaves the selection
                // unchanged.
                int index = cycle < 0 ? -1 : DDCB.Items.IndexOf(Names[cycle]);
                if (index >= 0)
                    DDCB.SelectedIndex = index;
            }
        }

        public CycleType Value
        {
            get { return CycleType; }
            set { CycleType = value; }
        }

        public CycleType SelectCycleType
        {
            get { return CycleType; }
        }

        /// <summary>按周期编号（CycleType 的值）选中</summary>
        public void FormatingCycle(int cycle)
        {
            // The integer is cast without a range check, so a value that is not in Cycles is
            // ignored by the setter.
            CycleType = (CycleType)cycle;
        }

        /// <summary>引发周期改变</summary>
        public void CycleTypeChanged()
        {
            // Nothing happens when no handler is attached.
            if (ChangeCycleEvent != null)
                ChangeCycleEvent(CycleType);
        }
    }
}
