/*
 * Stores the WR indicator's periods, levels and line colors in the IndicatorParams store under the
 * indicator name. Line names are mapped to color slots by suffix, and when no color has been
 * stored the caller falls back to GetDefaultColor.
 */
using System.Drawing;
using iManager;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.Common
{
    public enum ConfIndicatorParams
    {
        WR
    }

    public enum ConfIndicatorLineName
    {
        WR_HighLevel,
        WR_LowLevel
    }

    public enum ConfIndicatorColor
    {
        Indi_WR_HighLevel,
        Indi_WR_LowLevel
    }

    /// <summary>
    /// 图表指标的参数和线色
    /// </summary>
    public static class ConfigManager
    {
        public static Color? GetChartIndicatorLineColor(string indicator, string lineName, bool chart)
        {
            // Passing Color.Empty as the default makes an unsaved color come back as null instead
            // of a real color.
            Color color = IndicatorParams.GetColor(indicator, LineIndex(lineName), Color.Empty);
            return color.IsEmpty ? (Color?)null : color;
        }

        public static Color GetDefaultColor(ConfIndicatorColor color)
        {
            return color == ConfIndicatorColor.Indi_WR_HighLevel ? Color.Yellow : Color.Cyan;
        }

        public static void SetChartIndicatorLineColor(string indicator, string lineName, int argb, bool chart)
        {
            IndicatorParams.SetColor(indicator, LineIndex(lineName), Color.FromArgb(argb));
        }

        /// <summary>周期的两个参数，没存过时为默认值</summary>
        public static decimal[] GetIndicatorValue(string name, CycleType cycle)
        {
            float[] args = IndicatorParams.Get(name, cycle);
            // Returns only the first two stored values. The high and low levels saved at positions
            // 2 and 3 are not returned here.
            return new[] { (decimal)args[0], (decimal)args[1] };
        }

        public static void SetIndicatorValue(string name, CycleType cycle, decimal value1, decimal value2, decimal highLevel, decimal lowLevel)
        {
            // The array is stored in the order of period 1, period 2, high level, low level.
            // Converting decimal to float can round the values.
            IndicatorParams.Set(name, cycle, new[] { (float)value1, (float)value2, (float)highLevel, (float)lowLevel });
        }

        private static int LineIndex(string lineName)
        {
            // "WR_LowLevel" maps to 1 and "WR_HighLevel" to 0; any name that does not end in
            // LowLevel also maps to 0.
            return lineName.EndsWith("LowLevel") ? 1 : 0;
        }
    }
}
