/*
 * Parses text as a decimal in invariant culture and returns 0 for null or non-numeric input, e.g.
 * "1,234.5" gives 1234.5.
 */
using System.Globalization;

namespace PublicLib
{
    public static class PublicParam
    {
        /// <summary>
        /// 文本转为 decimal，不是数字时为 0
        /// </summary>
        public static decimal parseDecimal(string text)
        {
            decimal value;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
