using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using iManager;
using PublicLib.Struct;

namespace CalroVel.Information.KLine
{
    /// <summary>
    /// K线图的全局设置：参数范围和布林线的颜色（颜色来自 BOLL 的线色）
    /// </summary>
    public static class GblPub
    {
        public static readonly ConfigSpaceTable ConfigSpace = new ConfigSpaceTable();

        public class ConfigSpaceTable
        {
            public object this[string key]
            {
                get
                {
                    switch (key)
                    {
                        case "MinMaxConfig.ShowMinValue": return 1;
                        case "MinMaxConfig.ShowMaxValue": return 1000;
                        case "NTKLineRenderConfig.BollLineMasterColor": return IndicatorParams.GetColor("BOLL", 1, Color.Yellow);
                        case "NTKLineRenderConfig.BollLineSlaveColor": return IndicatorParams.GetColor("BOLL", 2, Color.Magenta);
                        default: return IndicatorParams.GetColor("BOLL", 0, Color.White);
                    }
                }
            }
        }
    }

    public static class TypeConvert
    {
        public static int ToInt32(object value)
        {
            return System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// 参数配置文件的节：BOLL_DAY 是日线，BOLL_MIN60 是 60 分钟，其余的节各周期共用；键依参数次序
    /// </summary>
    public static class YE6PPut87V
    {
        private static CycleType? CycleOf(string section)
        {
            if (section.EndsWith("_DAY"))
                return CycleType.Day;
            if (section.EndsWith("_MIN60"))
                return CycleType.Mins60;
            return null;
        }

        private static int IndexOf(string indicator, string key)
        {
            return key.EndsWith("M") ? 1 : 0;
        }

        public static decimal UcBRIUI50O(string section, string key, decimal defaultValue)
        {
            string indicator = section.Split('_')[0];
            float[] args = IndicatorParams.Get(indicator, CycleOf(section));
            int index = IndexOf(indicator, key);
            return index < args.Length && args[index] > 0 ? (decimal)args[index] : defaultValue;
        }

        public static void OadBX4YuDn(string section, NameValueCollection values)
        {
            string indicator = section.Split('_')[0];
            float[] args = IndicatorParams.Get(indicator, CycleOf(section));
            foreach (string key in values.AllKeys)
            {
                int index = IndexOf(indicator, key);
                if (args.Length <= index)
                    System.Array.Resize(ref args, index + 1);
                args[index] = float.Parse(values[key], CultureInfo.InvariantCulture);
            }
            IndicatorParams.Set(indicator, CycleOf(section), args);
        }
    }
}
