/*
 * Pairs a line's Name with its value Dat and its drawing Color.
 */
using System.Drawing;

namespace quoteLib.DrawType
{
    /// <summary>
    /// 指标线在一根K线上的值
    /// </summary>
    public class indsInfo
    {
        public string Name;
        public float Dat;
        public Color Color;
    }
}
