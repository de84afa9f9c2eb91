using System.Collections.Generic;
using System.Drawing;

namespace GraphicsLib.trendBase
{
    /// <summary>
    /// 价格图块的数据类型，值用作 Datatype、Data 的下标
    /// </summary>
    public enum DataType
    {
        None = -1,
        Price,
        Ask,
        Ask_2,
        Ask_3,
        Ask_4,
        Ask_5,
        Bid,
        Bid_2,
        Bid_3,
        Bid_4,
        Bid_5
    }

    /// <summary>
    /// 一个显示块：区域、文字和它带的价格
    /// </summary>
    public class DataTile2
    {
        public Rectangle Bounds;
        public string Text;
        public Brush Brush = Brushes.White;
        public StringFormat Format;
        public readonly DataType[] Datatype = new DataType[11];
        public readonly object[] Data = new object[11];

        public DataTile2(Rectangle bounds, string text, DataType type, decimal value)
        {
            Bounds = bounds;
            Text = text;
            for (int i = 0; i < Datatype.Length; i++)
                Datatype[i] = DataType.None;
            if (type != DataType.None)
            {
                Datatype[(int)type] = type;
                Data[(int)type] = value;
            }
        }
    }

    /// <summary>
    /// 一组显示块
    /// </summary>
    public class GraphicsNode
    {
        public RectangleF NodeBounds;
        public readonly List<DataTile2> DataTiles = new List<DataTile2>();
    }

    public delegate void PriceDoubleClickEventHandler(object sender, PublicLib.GoldMarket market, PublicLib.Q_Index index, decimal price);
}
