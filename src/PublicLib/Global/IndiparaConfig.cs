/*
 * Reads and writes an indicator's extra parameters, stored as one float array per cycle under the
 * indicator name plus "_PARA", and converts them to and from a Hashtable keyed by the names in
 * Keys. Cycle keys travel as the integer text of a CycleType value. The file also supplies
 * buy/sell signal colours, a message-box wrapper and the configuration panel colours.
 */
using System.Collections;
using System.Drawing;
using System.Globalization;
using iManager;
using PublicLib.Struct;

namespace PublicLib.Global
{
    /// <summary>
    /// 指标的附加参数（DMI 的超买超卖刻度和线色序号），按周期存在 “名称_PARA” 下
    /// </summary>
    public class Config
    {
        public static readonly Config Indipara = new Config();

        /// <summary>
        /// Slot order of the stored float array: four scales at indices 0–3, then four colour
        /// indexes at 4–7; GetColorIndex reads slot 4 plus the line's index.
        /// </summary>
        private static readonly string[] Keys = { "scale1", "scale2", "scale3", "scale4", "Color1", "Color2", "Color3", "Color4" };

        /// <summary>周期键（周期值的文本）下存过的参数，没有时为 null</summary>
        public _indiParam GetIndi(string indi, string cycleKey)
        {
            userIndicatorContent user;
            float[] args;
            // Returns null if there is no _PARA entry, no per-cycle table, or nothing stored for
            // this cycle; int.Parse throws if cycleKey is not an integer.
            if (!indicatorManager.ProperUserDic.TryGetValue(indi + "_PARA", out user) || user.args == null || !user.args.TryGetValue((CycleType)int.Parse(cycleKey), out args))
                return null;
            _indiParam param = new _indiParam { IndiName = indi, Cycletype = cycleKey, Indilist = new Hashtable() };
            // Copies only as many values as both Keys and the stored array hold, so a short array
            // leaves later keys absent; values are written in invariant culture, e.g. 2.5f becomes
            // "2.5".
            for (int i = 0; i < Keys.Length && i < args.Length; i++)
                param.Indilist[Keys[i]] = args[i].ToString(CultureInfo.InvariantCulture);
            return param;
        }

        public void SetIndi(_indiParam param)
        {
            float[] args = new float[Keys.Length];
            // Keys missing from Indilist are stored as 0, so the saved array always has all eight
            // slots.
            for (int i = 0; i < Keys.Length; i++)
                args[i] = param.Indilist.ContainsKey(Keys[i]) ? float.Parse(param.Indilist[Keys[i]].ToString(), CultureInfo.CurrentCulture) : 0;
            IndicatorParams.Set(param.IndiName + "_PARA", (CycleType)int.Parse(param.Cycletype), args);
        }

        /// <summary>线色序号：任一周期存过的，否则按线依次 0、1、2、3</summary>
        public int GetColorIndex(string indi, string line)
        {
            userIndicatorContent user;
            // line is 1-based: "1" gives index 0, which maps to array element 4.
            int index = int.Parse(line) - 1;
            // Returns the colour from the first per-cycle array the dictionary yields; with no
            // entry it falls back to the 0-based index, e.g. line "3" gives 2.
            if (indicatorManager.ProperUserDic.TryGetValue(indi + "_PARA", out user) && user.args != null)
                foreach (float[] args in user.args.Values)
                    return (int)args[4 + index];
            return index;
        }

        /// <summary>买（"1"）卖（"2"）信号的颜色，默认红、绿</summary>
        public Color BuySellFrontColor(string indi, string line, ref BuySell buySell)
        {
            // Any line other than "1" counts as a sell signal.
            buySell = line == "1" ? BuySell.NTBuy : BuySell.NTSell;
            // Stored under name + "_BS" at the 0-based line index; red is passed for line "1" and
            // lime for others as the fallback colour.
            return IndicatorParams.GetColor(indi + "_BS", int.Parse(line) - 1, line == "1" ? Color.Red : Color.Lime);
        }
    }

    public class _indiParam
    {
        public Hashtable Indilist = new Hashtable();
        public string Cycletype;
        public string IndiName;
    }

    public enum BuySell
    {
        NTBuy,
        NTSell
    }

    public static class MessageBoxExs
    {
        public static System.Windows.Forms.DialogResult Show(string text)
        {
            return CalroVel.UI.NTMessageBox.Show(text);
        }
    }

    /// <summary>
    /// 配置面板的文字和按钮颜色
    /// </summary>
    public static class StyleColor
    {
        public static readonly Color NTLayoutForeColor = Color.White;
        public static readonly Color BtnMouseLeaveForeColor = Color.White;
        public static readonly Color BtnMouseDownForeColor = Color.Yellow;
        public static readonly Color BtnMouseEnterForeColor = Color.Orange;
        public static readonly Color BtnMouseLeaveBackColor = Color.FromArgb(30, 50, 50);
        public static readonly Color BtnMouseDownBackColor = Color.FromArgb(0, 100, 90);
        public static readonly Color BtnMouseEnterBackColor = Color.FromArgb(55, 73, 77);
    }
}
