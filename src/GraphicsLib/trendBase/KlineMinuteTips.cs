using System.Drawing;
using System.Windows.Forms;
using PublicLib.Struct;

namespace GraphicsLib.trendBase
{
    public partial class KlineMinuteTips
    {
        public KlineMinuteTips() : this(null, 0)
        {
            Size = new Size(120, 110);
        }

        /// <summary>
        /// 在 p 处提示数据异常
        /// </summary>
        public void DisplayErrorRect(KTipState tip, Point p)
        {
            _oCodes = new object[] { "数据异常" };
            if (Parent != null)
                Location = Parent.PointToClient(p);
            Show();
            Invalidate();
        }

        /// <summary>
        /// 画提示框：K线的日期、开高低收、量和指标行，或一行文字
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(_backBrush, ClientRectangle);
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
            ktip tip = _oCodes != null && _oCodes.Length > 0 ? _oCodes[0] as ktip : null;
            if (tip == null)
            {
                if (_oCodes != null && _oCodes.Length > 0 && _oCodes[0] != null)
                    e.Graphics.DrawString(_oCodes[0].ToString(), _f1Font, Brushes.Black, 4, 4);
                return;
            }
            string[] lines = { tip.date.ToString(), "开 " + tip.open, "高 " + tip.high, "低 " + tip.low, "收 " + tip.close, "量 " + tip.volume };
            float y = 2;
            foreach (string line in lines)
            {
                e.Graphics.DrawString(line, _f1Font, Brushes.Black, 4, y);
                y += 13;
            }
            foreach (var other in tip.others)
            {
                e.Graphics.DrawString(other.Value, _f1Font, other.Key.Brush, 4, y);
                y += 13;
            }
        }
    }
}
