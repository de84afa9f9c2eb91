/*
 * Maps history-data address names to K-line cycles and splits market-prefixed codes into market
 * and code.
 */
using PublicLib.Struct;

namespace PublicLib.hislib
{
    /// <summary>
    /// 历史数据的地址，每个地址对应一个周期
    /// </summary>
    public static class StockAdress
    {
        public const string StockQDay = "QDay";
        public const string StockQWeek = "QWeek";
        public const string StockQMonth = "QMonth";
        public const string StockQYear = "QYear";
        public const string StockSEC3600 = "SEC3600";
        public const string StockSEC1800 = "SEC1800";
        public const string StockSEC900 = "SEC900";
        public const string StockSEC300 = "SEC300";
        public const string StockSEC60 = "SEC60";
        public const string StockQMin = "QMin";
        public const string StockQMin5 = "QMin5";
        public const string StockQDays = "QDays";

        /// <summary>
        /// 地址对应的 K线周期
        /// </summary>
        public static CycleType ToCycle(string address)
        {
            // Traced cases: SEC3600 gives Mins60, SEC1800 Mins30, SEC900 Mins15, SEC300 Mins5.
            switch (address)
            {
                case StockQWeek: return CycleType.Week;
                case StockQMonth: return CycleType.Month;
                case StockQYear: return CycleType.Year;
                case StockSEC3600: return CycleType.Mins60;
                case StockSEC1800: return CycleType.Mins30;
                case StockSEC900: return CycleType.Mins15;
                case StockSEC300: return CycleType.Mins5;
                // Three addresses share Mins1: SEC60, QMin and QMin5.
                case StockSEC60:
                case StockQMin:
                case StockQMin5: return CycleType.Mins1;
                // QDay, QDays, any unknown address and null all fall back to Day.
                default: return CycleType.Day;
            }
        }
    }

    /// <summary>
    /// 带市场前缀的代码（如 “SGE:Au(T+D)”）拆出的代码
    /// </summary>
    public class StockCode
    {
        public string Market;
        public string Code;

        public static StockCode Parse(string code)
        {
            // Splits at the first colon only, so "X:A:B" gives market "X" and code "A:B"; without
            // a colon the market is empty, and a null code throws.
            int i = code.IndexOf(':');
            return i < 0 ? new StockCode { Market = "", Code = code } : new StockCode { Market = code.Substring(0, i), Code = code.Substring(i + 1) };
        }
    }
}
