/*
 * Holds the values for a K-line tooltip: date, prices, volume, screen X, and extra indicator lines
 * keyed by their drawing pen. A struct keeps one bar's four prices.
 */
using System.Collections.Generic;
using System.Drawing;

namespace PublicLib.Struct
{
    /// <summary>
    /// K线提示：一根K线的值和附加的指标行
    /// </summary>
    public class ktip
    {
        public uint date;
        public float open, high, low, close, volume;
        public int X;
        public Dictionary<Pen, string> others = new Dictionary<Pen, string>();
    }

    /// <summary>
    /// 一根K线的开、收、高、低
    /// </summary>
    public struct day
    {
        public float mOpen;
        public float mClose;
        public float mTop;
        public float mBottom;
    }
}
