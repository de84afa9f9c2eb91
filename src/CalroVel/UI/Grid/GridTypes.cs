using System.Drawing;

namespace CalroVel.UI.Grid
{
    /// <summary>
    /// 列宽改变事件：nIndex 为列号（拖动结束时为 -1），location 为鼠标位置
    /// </summary>
    public delegate void dgColumnWidthChaned(int nIndex, Point location);

    /// <summary>
    /// 单元格值的类型，决定排序的比较方式
    /// </summary>
    public enum CellDataType
    {
        CHAR,
        STRING,
        DATE,
        BOOLEAN,
        DECIMAL
    }

    /// <summary>
    /// 列的水平对齐
    /// </summary>
    public enum GridViewLevelAlignment
    {
        Near,
        Center
    }

    /// <summary>
    /// 行内文字与单元格边缘的间距
    /// </summary>
    public struct Margin
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Margin(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
