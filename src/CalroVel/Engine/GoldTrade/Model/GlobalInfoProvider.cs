/*
 * Keeps MA-family parameters and signal colors in IndicatorParams: the parameters under the
 * indicator name, and the colors under the name plus "_SIGNAL", indexed by the signal's position
 * in Signals. IndicatorHelper holds the six-color palette and its names, and maps formula names to
 * indicator types. The extensions give cycle captions, copy combo items and turn type names back
 * into formula names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using iManager;
using PublicLib.Struct;

namespace CalroVel.Engine.GoldTrade.Model
{
    /// <summary>
    /// 均线的参数和信号颜色
    /// </summary>
    public static class GlobalInfoProvider
    {
        /// <summary>十二个均线周期：金叉1、金叉2、死叉1、死叉2、支撑、压力，各短、长；前四个即图表算 MA 的默认周期</summary>
        public static readonly decimal[] DefaultParams = IndicatorParams.Defaults("MA").Concat(new float[] { 20, 10, 30, 60, 5, 10, 20, 60 }).Select(a => (decimal)a).ToArray();

        public static readonly string[] Signals = { "长线买入信号", "长线看空信号", "反转买入信号", "反转做空信号", "趋势再启动信号", "多空趋势维持信号" };

        public static List<decimal> GetParams(string name, CycleType cycle)
        {
            float[] args = IndicatorParams.Get(name, cycle);
            // With fewer than 12 stored values the whole default list is returned, so a store
            // holding only the plain MA periods still gets all twelve. Each call returns a new
            // list.
            return args.Length >= 12 ? args.Select(a => (decimal)a).ToList() : DefaultParams.ToList();
        }

        public static void SetParams(string name, CycleType cycle, List<decimal> values)
        {
            IndicatorParams.Set(name, cycle, values.Select(v => (float)v).ToArray());
        }

        public static List<Color> GetColors(string name, CycleType cycle, string signalName)
        {
            int line = Array.IndexOf(Signals, signalName);
            // The default is the palette color at the signal's position: 反转买入信号 is at index 2 and
            // defaults to Yellow.
            return new List<Color> { IndicatorParams.GetColor(name + "_SIGNAL", line, IndicatorHelper.Colors[line % IndicatorHelper.Colors.Length]) };
        }

        public static void SetColor(string name, string signalName, Color color)
        {
            // Uses the same index and the same "_SIGNAL" key as GetColors, so a stored color is
            // read back there.
            IndicatorParams.SetColor(name + "_SIGNAL", Array.IndexOf(Signals, signalName), color);
        }
    }

    public static class IndicatorHelper
    {
        public static readonly Color[] Colors = { Color.Red, Color.Lime, Color.Yellow, Color.Cyan, Color.Magenta, Color.White };
        /// <summary>
        /// Matches Colors entry by entry, index for index.
        /// </summary>
        private static readonly string[] ColorNames = { "红色", "绿色", "黄色", "青色", "品红", "白色" };

        public static View.NTControl.NTConstant.IndicatorType GetIndicatorType(string name)
        {
            switch (name)
            {
                case "均线八法": return View.NTControl.NTConstant.IndicatorType.MA8;
                case "大盘参考均线": return View.NTControl.NTConstant.IndicatorType.MarketMA;
                // Any name other than the two listed maps to MA.
                default: return View.NTControl.NTConstant.IndicatorType.MA;
            }
        }

        public static object[] GetColorNames()
        {
            // Returns the same array on every call, not a copy.
            return ColorNames;
        }

        public static class ColorHelper
        {
            public static int GetColorIndex(Color color)
            {
                // Colors are compared by ARGB, so a color built from FromArgb still matches its
                // named color. A color not in the palette, such as Orange, gives index 0 (Red).
                return Math.Max(0, Array.FindIndex(Colors, c => c.ToArgb() == color.ToArgb()));
            }
        }
    }

    public static class IndicatorExtensions
    {
        /// <summary>周期在周期选择框中的名称</summary>
        public static string ToCycleString(this CycleType cycle)
        {
            switch (cycle)
            {
                case CycleType.Minute: return "分时";
                case CycleType.Mins1: return "1分";
                case CycleType.Mins5: return "5分";
                case CycleType.Mins15: return "15分";
                case CycleType.Mins30: return "30分";
                case CycleType.Mins60: return "60分";
                case CycleType.Week: return "周线";
                case CycleType.Month: return "月线";
                // Day and any cycle not listed show as 日线.
                default: return "日线";
            }
        }

        /// <summary>把另一个下拉框的项加进来</summary>
        public static void AddRange(this System.Windows.Forms.ComboBox.ObjectCollection items, System.Windows.Forms.ComboBox.ObjectCollection source)
        {
            // Appends without clearing the list or skipping duplicates.
            foreach (object item in source)
                items.Add(item);
        }

        /// <summary>指标类型名对应的公式名</summary>
        public static string ToFormulaName(this string typeName)
        {
            switch (typeName)
            {
                // Maps type names back to the same formula names that GetIndicatorType accepts.
                case "MA8": return "均线八法";
                case "MarketMA": return "大盘参考均线";
                default: return typeName;
            }
        }
    }
}
