/*
 * Small shared data types: trade user, price limits, user configuration, login and lock flags.
 * There are also three forms: a quoter view, a quote window whose title and colour show a
 * contract's limits and last price, and a contract window titled with the requested code.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PublicLib
{
    public class TradeUser
    {
        public string InstCode { get; set; }
        public InstrumentObject InstObject { get; set; }
    }

    /// <summary>
    /// 合约的涨跌停价
    /// </summary>
    public class PriceLimit
    {
        public string InsID { get; set; }
        public double PriceLow { get; set; }
        public double PriceHigh { get; set; }
    }

    /// <summary>
    /// 用户配置：上次的合约和自选合约（“#代码” 连接）
    /// </summary>
    public class UserConfig
    {
        public string LastProduct { get; set; }
        /// <summary>
        /// An empty value means no favourites, so SelectCurrentProducts selects every contract.
        /// </summary>
        public string Insts { get; set; } = "";
    }

    public static class Login
    {
        public static bool IsTrade;
    }

    public static class ConsultPublic
    {
        public static object objLock;
    }

    /// <summary>
    /// 报价窗口：显示当前合约的行情
    /// </summary>
    public class QuoterView : Form
    {
        public bool m_TimerShow;
        public bool m_TimerQuo;
        public string InstCode;
        public GoldMarket QuoCurrent;
    }

    /// <summary>
    /// 行情窗口：标题显示下一合约的涨跌停价和最新价
    /// </summary>
    public class QuoteForm : Form
    {
        private double last, upper, lower;

        public void SetRedQuo_Text(string code, double upper, double lower, double last)
        {
            this.upper = upper;
            this.lower = lower;
            this.last = last;
            // Example: code "Au", upper 400, lower 360, last 380 gives the title "Au  380  (360 -
            // 400)".
            Text = code + "  " + last + "  (" + lower + " - " + upper + ")";
        }

        public void SetRedQuo_Color()
        {
            // Uses the values saved by SetRedQuo_Text, so call that first: at or above upper gives
            // red, at or below lower gives lime.
            ForeColor = last >= upper ? Color.Red : last <= lower ? Color.Lime : Color.White;
        }
    }

    /// <summary>
    /// F5 打开的合约窗口，显示请求的合约
    /// </summary>
    public class UserForm : Form
    {
        protected override void OnShown(System.EventArgs e)
        {
            // Carriage returns in the stored "name\rcode" text become spaces.
            Text = PublicUnit.requstCode1 == null ? "" : PublicUnit.requstCode1.Replace('\r', ' ');
            base.OnShown(e);
        }
    }
}
