using System.Linq;
using System.Windows.Forms;
using PublicLib;

namespace GraphicsLib.trendBase
{
    public partial class UCTrendTtile
    {
        /// <summary>
        /// 显示指定合约的走势图块
        /// </summary>
        public UCTrendTtile(string code) : this()
        {
            GeterCharDataOrder = code;
            Index = new Q_Index { code = code };
        }

        public bool EnableMouseEvent { get; set; }

        /// <summary>
        /// 取行情数据的合约代码
        /// </summary>
        public string GeterCharDataOrder { get; set; }

        /// <summary>
        /// 从全局行情中取合约的最新行情并重排显示
        /// </summary>
        public void UpDateQuote(bool needRender)
        {
            GoldMarket quote = PublicUnit.allQuos.OfType<GoldMarket>().FirstOrDefault(q => q.QuoInfo.InstCode == GeterCharDataOrder);
            if (quote != null)
                Glob = quote;
            ResetTabsBoundsAndReDrawAll(false, needRender);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UCTrendTtile
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.Name = "UCTrendTtile";
            this.Size = new System.Drawing.Size(260, 280);
            this.MouseDoubleClick += new MouseEventHandler(this.UCTrendBuySale_MouseDoubleClick);
            this.ResumeLayout(false);
        }
    }
}
