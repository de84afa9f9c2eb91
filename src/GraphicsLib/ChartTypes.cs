using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PublicLib;
using PublicLib.Struct;

namespace GraphicsLib
{
    /// <summary>
    /// 图表的鼠标模式
    /// </summary>
    public enum DrawFlag
    {
        NULL,
        NORMAL,
        CROSS,
        USERLINE
    }

    /// <summary>
    /// 鼠标所在的图表区域
    /// </summary>
    public enum HotSpotFlag
    {
        无,
        K线MAIN图,
        副图
    }

    /// <summary>
    /// 窗格的内容
    /// </summary>
    public enum gMapping_TYPE
    {
        Type_KLine,
        Type_VOL,
        Type_Indic,
        Type_Minute
    }

    public enum 使用缓存模式
    {
        使用,
        不使用
    }

    public delegate void MouseHoverAction(int regionIndex, Point point);

    public delegate void MouseMoveAction(int regionIndex, Point point);

    public delegate void MouseDoubleClickAction(int regionIndex, Point point);

    /// <summary>
    /// 区域的最大值和最小值
    /// </summary>
    public class regionValueStatus
    {
        public float MaxValue;
        public float MinValue;
    }

    /// <summary>
    /// 分时走势图
    /// </summary>
    public class MinuteChart : KlineControl
    {
        public MinuteChart()
        {
            ChangeCycle(CycleType.分时);
        }
    }

    /// <summary>
    /// 指标表：每行是指标名和它的参数名
    /// </summary>
    public class tab1Index
    {
        /// <summary>
        /// Each row holds the indicator name first and then its parameter names.
        /// </summary>
        public List<List<string>> indexInfo = new List<List<string>>
        {
            new List<string> { "MA", "N1", "N2" },
            new List<string> { "VOL", "N1", "N2" },
            new List<string> { "BOLL", "N", "P" },
            new List<string> { "BIAS", "N1", "N2", "N3" },
            new List<string> { "CCI", "N" },
            new List<string> { "DMA", "N1", "N2", "M" },
            new List<string> { "DMI", "N", "M" },
            new List<string> { "OBV", "M" },
            new List<string> { "WR", "N1", "N2" },
        };
    }

    /// <summary>
    /// 十字光标模式下点选的K线
    /// </summary>
    public static class School
    {
        public static q_dayBase SelectedBar;

        /// <summary>
        /// 在主图内点击时记下点中的K线：区域宽度按可见K线数等分，右端隐藏 noDispCount 根
        /// </summary>
        public static void SetRectKxianSelectInfo(bool isMain, List<q_dayBase> list, Point point, Rectangle area, int noDispCount)
        {
            // Cleared first, so a click outside the area or bad input leaves no selection.
            SelectedBar = null;
            if (!isMain || list == null || list.Count == 0 || area.Width <= 0 || !area.Contains(point))
                return;
            // At least 1, so the division stays valid when noDispCount covers the whole list.
            int visible = Math.Max(1, list.Count - noDispCount);
            // Bars are counted from the start of the list. Example: width 400, 100 visible, 250 px
            // from the left gives bar 62.
            int index = (point.X - area.Left) * visible / area.Width;
            if (index >= 0 && index < visible)
                SelectedBar = list[index];
        }
    }

    public static class CommonMethod
    {
        /// <summary>
        /// 程序目录下的路径，目录不存在时建立
        /// </summary>
        public static string GetExePath(string relativePath)
        {
            // Backslashes become the platform separator, so Windows-style relative paths work
            // elsewhere.
            string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            // Creates the parent folder of the path, not the path itself. An existing folder is
            // left as it is.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            return path;
        }
    }

    public static class StringUtil
    {
        /// <summary>
        /// 分钟周期的历史数据地址
        /// </summary>
        public static string GetKCycleAddress(CycleType cycle)
        {
            switch (cycle)
            {
                case CycleType.Mins60: return PublicLib.hislib.StockAdress.StockSEC3600;
                case CycleType.Mins30: return PublicLib.hislib.StockAdress.StockSEC1800;
                case CycleType.Mins15: return PublicLib.hislib.StockAdress.StockSEC900;
                case CycleType.Mins5: return PublicLib.hislib.StockAdress.StockSEC300;
                // Any cycle not listed falls back to the 1-minute address, including non-minute
                // cycles.
                default: return PublicLib.hislib.StockAdress.StockSEC60;
            }
        }
    }

    /// <summary>
    /// 价格按大小取小数位显示
    /// </summary>
    public class float2DecimalString
    {
        private readonly float value;

        public float2DecimalString(float value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            // |value| >= 100 gives two decimals, else four. 1234.5 gives "1234.50"; 3.14159 gives
            // "3.1416". Formatted in the current culture.
            return value.ToString(Math.Abs(value) >= 100 ? "0.00" : "0.0000");
        }
    }

    /// <summary>
    /// 光标提示的状态
    /// </summary>
    public class KTipState
    {
        public bool m_bShowTip;
        public bool m_bShowTipError;
        public bool m_moved;
        public ktip m_kTip;
        public List<q_dayBase> m_QTipFive;
    }
}
