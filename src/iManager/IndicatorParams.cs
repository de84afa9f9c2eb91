/*
 * Keeps each indicator's parameter arrays and line colours in indicatorManager.ProperUserDic, and
 * saves that dictionary through saveProperUserDic after every write. Reads fall back in a fixed
 * order: the array saved for the cycle, then the array shared by all cycles, then the built-in
 * defaults. Arrays are cloned going in and coming out, so a caller changing its copy leaves the
 * stored values alone. Content supplies the entry that a write changes and creates it on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PublicLib.Struct;

namespace iManager
{
    /// <summary>
    /// 指标参数和线色的存取：存在 indicatorManager.ProperUserDic（周期的参数、各周期共用的参数、线色），
    /// 写入配置文件夹，指标计算从同一处读取
    /// </summary>
    public static class IndicatorParams
    {
        /// <summary>内置指标的默认参数，不认识的指标为空</summary>
        public static float[] Defaults(string name)
        {
            IndicatorEngine.IndicatorEvaluator.Builtin builtin;
            // A known name gives a clone of its built-in Defaults; an unknown name gives an empty
            // array, never null.
            return IndicatorEngine.IndicatorEvaluator.Builtins.TryGetValue(name, out builtin) ? (float[])builtin.Defaults.Clone() : new float[0];
        }

        /// <summary>
        /// 周期的参数：周期保存过的，否则各周期共用的，否则默认的
        /// </summary>
        public static float[] Get(string name, CycleType? cycle)
        {
            return Saved(name, cycle) ?? Defaults(name);
        }

        /// <summary>
        /// 保存过的参数（周期的，否则各周期共用的）的副本，没有时为 null
        /// </summary>
        public static float[] Saved(string name, CycleType? cycle)
        {
            userIndicatorContent user;
            float[] args;
            if (indicatorManager.ProperUserDic.TryGetValue(name, out user))
            {
                // The cycle's own array wins; a null cycle, or a cycle with nothing stored, falls
                // through to allCycleArgs.
                if (cycle.HasValue && user.args != null && user.args.TryGetValue(cycle.Value, out args))
                    return (float[])args.Clone();
                if (user.allCycleArgs != null)
                    return (float[])user.allCycleArgs.Clone();
            }
            return null;
        }

        /// <summary>
        /// 存周期的参数（cycle 为空时存各周期共用的）并写文件
        /// </summary>
        public static void Set(string name, CycleType? cycle, float[] args)
        {
            userIndicatorContent user = Content(name);
            if (cycle.HasValue)
                user.args[cycle.Value] = (float[])args.Clone();
            else
                user.allCycleArgs = (float[])args.Clone();
            indicatorManager.ProperUserDic[name] = user;
            indicatorManager.Instance.saveProperUserDic();
        }

        public static Color GetColor(string name, int line, Color defaultColor)
        {
            userIndicatorContent user;
            // A stored 0 counts as unset and gives defaultColor, as does a line index past the end
            // of the array.
            if (indicatorManager.ProperUserDic.TryGetValue(name, out user) && user.outColor != null && line < user.outColor.Length && user.outColor[line] != 0)
                return Color.FromArgb(user.outColor[line]);
            return defaultColor;
        }

        public static void SetColor(string name, int line, Color color)
        {
            userIndicatorContent user = Content(name);
            int[] colors = user.outColor ?? new int[0];
            if (colors.Length <= line)
                Array.Resize(ref colors, line + 1);
            colors[line] = color.ToArgb();
            user.outColor = colors;
            indicatorManager.ProperUserDic[name] = user;
            indicatorManager.Instance.saveProperUserDic();
        }

        private static userIndicatorContent Content(string name)
        {
            userIndicatorContent user;
            if (!indicatorManager.ProperUserDic.TryGetValue(name, out user))
                user = new userIndicatorContent { name = name };
            // An entry without args gets an empty dictionary here, so Set can index it directly.
            if (user.args == null)
                user.args = new Dictionary<CycleType, float[]>();
            return user;
        }
    }
}
