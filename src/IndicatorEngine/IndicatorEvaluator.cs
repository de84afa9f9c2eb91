// Plain stand-in for the formula language: user formulas are not compiled or run. The built-in
// indicators the settings panels name (MA, VOL, BOLL, BIAS, CCI, DMA, DMI, OBV, WR) are computed
// here for real from the bars.
using System;
using System.Collections.Generic;
using System.Drawing;
using PublicLib;

namespace IndicatorEngine
{
    public class IndicatorEvaluator
    {
        /// <summary>一个内置指标：参数名、默认参数、输出线名和颜色，是否画在主图</summary>
        public class Builtin
        {
            public string Name;
            public string[] ArgNames;
            public float[] Defaults;
            public string[] LineNames;
            public bool IsMain;
        }

        private static readonly Color[] LineColors = { Color.White, Color.Yellow, Color.Magenta, Color.Lime, Color.Cyan, Color.Orange };

        /// <summary>MA 的默认周期也是均线设置面板的前四个默认参数</summary>
        public static readonly Dictionary<string, Builtin> Builtins = new Dictionary<string, Builtin>
        {
            { "MA", new Builtin { Name = "MA", ArgNames = new[] { "N1", "N2", "N3", "N4" }, Defaults = new float[] { 60, 120, 30, 5 }, LineNames = new[] { "MA1", "MA2", "MA3", "MA4" }, IsMain = true } },
            { "VOL", new Builtin { Name = "VOL", ArgNames = new[] { "N1", "N2" }, Defaults = new float[] { 5, 10 }, LineNames = new[] { "MAVOL1", "MAVOL2" } } },
            { "BOLL", new Builtin { Name = "BOLL", ArgNames = new[] { "N", "P" }, Defaults = new float[] { 20, 2 }, LineNames = new[] { "MID", "UPPER", "LOWER" }, IsMain = true } },
            { "BIAS", new Builtin { Name = "BIAS", ArgNames = new[] { "N1", "N2", "N3" }, Defaults = new float[] { 6, 12, 24 }, LineNames = new[] { "BIAS1", "BIAS2", "BIAS3" } } },
            { "CCI", new Builtin { Name = "CCI", ArgNames = new[] { "N" }, Defaults = new float[] { 14 }, LineNames = new[] { "CCI" } } },
            { "DMA", new Builtin { Name = "DMA", ArgNames = new[] { "N1", "N2", "M" }, Defaults = new float[] { 10, 50, 10 }, LineNames = new[] { "DIF", "DIFMA" } } },
            { "DMI", new Builtin { Name = "DMI", ArgNames = new[] { "N", "M" }, Defaults = new float[] { 14, 6 }, LineNames = new[] { "PDI", "MDI", "ADX", "ADXR" } } },
            { "OBV", new Builtin { Name = "OBV", ArgNames = new[] { "M", "K" }, Defaults = new float[] { 30, 1 }, LineNames = new[] { "OBV", "MAOBV" } } },
            { "WR", new Builtin { Name = "WR", ArgNames = new[] { "N1", "N2" }, Defaults = new float[] { 10, 6 }, LineNames = new[] { "WR1", "WR2" } } },
        };

        public bool Knows(string name)
        {
            return name != null && Builtins.ContainsKey(name);
        }

        /// <summary>
        /// 按参数算出指标的各条线；参数不够的用默认值
        /// </summary>
        public outputLines Compute(string name, q_dayBase[] bars, float[] args)
        {
            Builtin b = Builtins[name];
            Func<int, int> n = i => (int)(args != null && i < args.Length && args[i] > 0 ? args[i] : b.Defaults[i]);
            Func<int, float> p = i => args != null && i < args.Length && args[i] > 0 ? args[i] : b.Defaults[i];
            int count = bars.Length;
            float[] c = new float[count], h = new float[count], l = new float[count], v = new float[count];
            for (int i = 0; i < count; i++)
            {
                c[i] = bars[i].Close;
                h[i] = bars[i].High;
                l[i] = bars[i].Low;
                v[i] = bars[i].Volume;
            }
            List<float[]> lines = new List<float[]>();
            switch (name)
            {
                case "MA":
                    for (int i = 0; i < b.ArgNames.Length; i++)
                        lines.Add(MA(c, n(i)));
                    break;
                case "VOL":
                    lines.Add(MA(v, n(0)));
                    lines.Add(MA(v, n(1)));
                    break;
                case "BOLL":
                    {
                        float[] mid = MA(c, n(0)), std = STD(c, n(0));
                        lines.Add(mid);
                        lines.Add(Map(count, i => mid[i] + p(1) * std[i]));
                        lines.Add(Map(count, i => mid[i] - p(1) * std[i]));
                    }
                    break;
                case "BIAS":
                    for (int k = 0; k < 3; k++)
                    {
                        float[] ma = MA(c, n(k));
                        lines.Add(Map(count, i => (c[i] - ma[i]) / ma[i] * 100));
                    }
                    break;
                case "CCI":
                    {
                        float[] typ = Map(count, i => (h[i] + l[i] + c[i]) / 3);
                        float[] ma = MA(typ, n(0)), dev = AVEDEV(typ, n(0));
                        lines.Add(Map(count, i => (typ[i] - ma[i]) / (0.015f * dev[i])));
                    }
                    break;
                case "DMA":
                    {
                        float[] ma1 = MA(c, n(0)), ma2 = MA(c, n(1));
                        float[] dif = Map(count, i => ma1[i] - ma2[i]);
                        lines.Add(dif);
                        lines.Add(MA(dif, n(2)));
                    }
                    break;
                case "DMI":
                    {
                        float[] tr = SUM(Map(count, i => i == 0 ? h[i] - l[i] : Math.Max(Math.Max(h[i] - l[i], Math.Abs(h[i] - c[i - 1])), Math.Abs(l[i] - c[i - 1]))), n(0));
                        float[] hd = Map(count, i => i == 0 ? 0 : h[i] - h[i - 1]);
                        float[] ld = Map(count, i => i == 0 ? 0 : l[i - 1] - l[i]);
                        float[] dmp = SUM(Map(count, i => hd[i] > 0 && hd[i] > ld[i] ? hd[i] : 0), n(0));
                        float[] dmm = SUM(Map(count, i => ld[i] > 0 && ld[i] > hd[i] ? ld[i] : 0), n(0));
                        float[] pdi = Map(count, i => dmp[i] * 100 / tr[i]);
                        float[] mdi = Map(count, i => dmm[i] * 100 / tr[i]);
                        float[] adx = MA(Map(count, i => Math.Abs(mdi[i] - pdi[i]) / (mdi[i] + pdi[i]) * 100), n(1));
                        lines.Add(pdi);
                        lines.Add(mdi);
                        lines.Add(adx);
                        lines.Add(Map(count, i => i < n(1) ? float.NaN : (adx[i] + adx[i - n(1)]) / 2));
                    }
                    break;
                case "OBV":
                    {
                        float[] obv = new float[count];
                        for (int i = 1; i < count; i++)
                            obv[i] = obv[i - 1] + (c[i] > c[i - 1] ? v[i] : c[i] < c[i - 1] ? -v[i] : 0);
                        // 系数（第二个参数）乘在 OBV 线上
                        float[] scaled = Map(count, i => obv[i] * p(1));
                        lines.Add(scaled);
                        lines.Add(MA(scaled, n(0)));
                    }
                    break;
                case "WR":
                    for (int k = 0; k < 2; k++)
                    {
                        float[] hhv = HHV(h, n(k)), llv = LLV(l, n(k));
                        lines.Add(Map(count, i => 100 * (hhv[i] - c[i]) / (hhv[i] - llv[i])));
                    }
                    break;
            }
            outputLines output = new outputLines(null);
            for (int i = 0; i < lines.Count; i++)
            {
                virtualMachine.valueList line = new virtualMachine.valueList();
                line.AddRange(lines[i]);
                output.vList.Add(line);
                output.outVarNameList.Add(b.LineNames[i]);
                output.outColor.Add(LineColors[i % LineColors.Length]);
                output.outThick.Add(1);
                output.outPattern.Add(0);
                output.outPrecision.Add(2);
            }
            return output;
        }

        private static float[] Map(int count, Func<int, float> f)
        {
            float[] result = new float[count];
            for (int i = 0; i < count; i++)
                result[i] = f(i);
            return result;
        }

        /// <summary>n 周期简单平均，不足 n 个值时为 NaN</summary>
        public static float[] MA(float[] x, int n)
        {
            return Map(x.Length, i => i < n - 1 ? float.NaN : Window(x, i, n, 0, (acc, value) => acc + value) / n);
        }

        public static float[] SUM(float[] x, int n)
        {
            return Map(x.Length, i => i < n - 1 ? float.NaN : Window(x, i, n, 0, (acc, value) => acc + value));
        }

        public static float[] HHV(float[] x, int n)
        {
            return Map(x.Length, i => i < n - 1 ? float.NaN : Window(x, i, n, float.MinValue, Math.Max));
        }

        public static float[] LLV(float[] x, int n)
        {
            return Map(x.Length, i => i < n - 1 ? float.NaN : Window(x, i, n, float.MaxValue, Math.Min));
        }

        /// <summary>总体标准差</summary>
        public static float[] STD(float[] x, int n)
        {
            float[] ma = MA(x, n);
            return Map(x.Length, i => i < n - 1 ? float.NaN : (float)Math.Sqrt(Window(x, i, n, 0, (acc, value) => acc + (value - ma[i]) * (value - ma[i])) / n));
        }

        /// <summary>平均绝对偏差</summary>
        public static float[] AVEDEV(float[] x, int n)
        {
            float[] ma = MA(x, n);
            return Map(x.Length, i => i < n - 1 ? float.NaN : Window(x, i, n, 0, (acc, value) => acc + Math.Abs(value - ma[i])) / n);
        }

        private static float Window(float[] x, int end, int n, float seed, Func<float, float, float> fold)
        {
            float acc = seed;
            for (int j = end - n + 1; j <= end; j++)
                acc = fold(acc, x[j]);
            return acc;
        }
    }
}
