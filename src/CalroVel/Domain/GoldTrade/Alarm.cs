using System;
using CalroVel.Domain.GoldTrade.State;

namespace CalroVel.Domain.GoldTrade
{
    /// <summary>
    /// 报警提示信息类
    /// </summary>
    public partial class Alarm
    {
        string code;// 品种代码
        AlarmCondition condition;//报警条件
        /// <summary>
        /// The threshold is kept as text, so callers must parse it before comparing with a price.
        /// </summary>
        string num;//报警条件值
        string unit;//币种
        /// <summary>
        /// An alarm can carry several types at once; the array may be null or empty if never
        /// assigned.
        /// </summary>
        AlarmType[] type;//报警类型
        int id;
        /// <summary>
        /// Stored as a millisecond count, not a DateTime, so any conversion must use the same epoch
        /// as whoever sets it.
        /// </summary>
        long time;//毫秒数

        /// <summary>
        /// 品种代码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        /// <summary>
        /// 报警条件
        /// </summary>
        public AlarmCondition Condition
        {
            get { return condition; }
            set { condition = value; }
        }
        /// <summary>
        /// 报警条件值
        /// </summary>
        public string Num
        {
            get { return num; }
            set { num = value; }
        }
        /// <summary>
        /// 币种
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        /// <summary>
        /// 报警类型
        /// </summary>
        public AlarmType[] Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        ///  报警条目的ID
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// 引用者创建的毫秒数
        /// </summary>
        public long Time
        {
            get { return time; }
            set { time = value; }
        }
    }
}
