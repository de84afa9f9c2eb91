/*
 * Defines fixed-layout record classes for one minute of trading, one daily bar and an index key,
 * each with a static Size taken once from Marshal.SizeOf as the record's marshalled byte length.
 * Daily bars take their identity from date alone: equality, hashing, ordering and both operators
 * compare only it, so two bars with the same date count as one record whatever their prices. Index
 * keys compare by all four fields instead.
 */
using System;
using System.Runtime.InteropServices;

namespace PublicLib
{
    [StructLayout(LayoutKind.Sequential)]
    public class Q_minBase
    {
        /// <summary>
        /// Six 4-byte fields give 24 bytes; the static Size itself is not part of the layout.
        /// </summary>
        public static readonly int Size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Q_minBase));
        public uint Time;  //成交时间
        public float LastPrice;  //最新价
        public float Volume;  //数量
        public float Turnover;   //成交金额
        public float AveragePrice;  //每单位价格（乘以了10000）
        public int Count; //买卖

        /// <summary>
        /// 这一分钟的价格，开收高低都是最新价
        /// </summary>
        public Struct.day[] descript
        {
            // Each read builds a new one-element array in which open, close, high and low all
            // equal LastPrice.
            get { return new[] { new Struct.day { mOpen = LastPrice, mClose = LastPrice, mTop = LastPrice, mBottom = LastPrice } }; }
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public class q_dayBase : IComparable<q_dayBase>
    {

        /// <summary>
        /// date plus eleven floats give 48 bytes.
        /// </summary>
        public static readonly int Size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(q_dayBase));
        public uint date;
        public float PreClose;
        public float Open;
        public float High;
        public float Low;
        public float Close;
        public float TurnoverRate;
        public float ChangeRate;
        public float Change;
        public float Volume;
        public float Turnover;
        public float TradeCount;// 成交均价
        //比较date的大小来实现排序

        /// <summary>成交量，同 Volume</summary>
        public float VOL
        {
            get { return Volume; }
            set { Volume = value; }
        }

        /// <summary>
        /// 这根K线的开收高低
        /// </summary>
        public Struct.day[] descript
        {
            get { return new[] { new Struct.day { mOpen = Open, mClose = Close, mTop = High, mBottom = Low } }; }
        }

        /// <summary>
        /// 提示的内容：日期、开高低收和量；paneCount 个窗格各自再加指标行
        /// </summary>
        public void fillKTipFixed(int paneCount, out Struct.ktip tip)
        {
            // Copies the date, open, high, low, close and Volume into tip; any other tip fields
            // stay at their defaults.
            tip = new Struct.ktip { date = date, open = Open, high = High, low = Low, close = Close, volume = Volume };
        }

        /// <summary>
        /// Orders by date only, so a sort gives ascending dates; other must not be null, because
        /// its date is read directly.
        /// </summary>
        public int CompareTo(q_dayBase other)
        {
            return date.CompareTo(other.date);
        }
        /// <summary>
        /// 同一日期的K线为同一条记录
        /// </summary>
        public override bool Equals(Object obj)
        {
            q_dayBase other = obj as q_dayBase;
            // The cast to object keeps the null test off the overloaded ==, which would call
            // Equals again.
            return (object)other != null && date == other.date;
        }

        public override int GetHashCode()
        {
            return date.GetHashCode();
        }

        public static bool operator ==(q_dayBase A, q_dayBase B)
        {
            // ReferenceEquals makes two nulls equal; a null A with a non-null B gives false
            // without calling Equals.
            return ReferenceEquals(A, B) || ((object)A != null && A.Equals(B));
        }

        public static bool operator !=(q_dayBase A, q_dayBase B)
        {
            return !(A == B);
        }

    }


    [StructLayout(LayoutKind.Sequential)]
    public class Q_Index
    {
        public static readonly int Size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Q_Index));

        /// <summary>
        /// ByValTStr stores the text inline in a 16-character field that includes the terminator,
        /// so at most 15 characters survive marshalling; marketname has no such attribute and
        /// crosses as a pointer, so Size differs between 32- and 64-bit processes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=16)]
        public string code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string name;
        public string marketname;

        public int index;

        /// <summary>图表的指标类型</summary>
        public const int 分时线 = 0;
        public const int K线图 = 1;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Market
        {
            get { return marketname; }
            set { marketname = value; }
        }

        /// <summary>上证指数，图表的默认指数</summary>
        public static readonly Q_Index SH = new Q_Index { code = "SH", name = "上证指数" };

        /// <summary>
        /// 按各字段的值比较，另建的同值键也能在字典中找到
        /// </summary>
        public override bool Equals(object obj)
        {
            Q_Index other = obj as Q_Index;
            return other != null && code == other.code && name == other.name && marketname == other.marketname && index == other.index;
        }

        public override int GetHashCode()
        {
            // The ?? "" guards let keys with null strings be hashed, and equal keys give equal
            // hashes, as Equals requires.
            return (code ?? "").GetHashCode() ^ (name ?? "").GetHashCode() ^ (marketname ?? "").GetHashCode() ^ index;
        }

        public override string ToString()
        {
            return null;
        }
    };
}
