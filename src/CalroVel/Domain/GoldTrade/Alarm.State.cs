/*
 * Extends Alarm with its trigger state, the quote that fired it and ownership fields, and adds
 * IsMet, which tests a quote against the alarm's Condition and Num. DelayAlarm is a plain record
 * for a snoozed alarm, pointing back to the original by id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CalroVel.Domain.GoldTrade.State;
using PublicLib;

namespace CalroVel.Domain.GoldTrade
{
    /// <summary>
    /// 预警的状态和它触发时的行情
    /// </summary>
    public partial class Alarm
    {
        /// <summary>状态：0 为监控中，条件满足后为 Notice，再为 Delay 或 Remove</summary>
        public AlarmCondition State { get; set; }

        /// <summary>触发预警的行情</summary>
        public GoldMarket Quote { get; set; }

        public bool IsLocal { get; set; } = true;

        /// <summary>
        /// The default is the all-zero Guid written as text.
        /// </summary>
        public string ProductCode { get; set; } = Guid.Empty.ToString();

        /// <summary>稍后提醒的次数</summary>
        public int Delay { get; set; }

        public int TouchPadId { get; set; }

        public int ShopId { get; set; }

        public int CompanyId { get; set; }

        /// <summary>
        /// Builds a new one-element list from Condition on every read.
        /// </summary>
        public List<AlarmCondition> ConditionTypeList
        {
            get { return new List<AlarmCondition> { Condition }; }
        }

        public bool getIsLocal()
        {
            return IsLocal;
        }

        /// <summary>条件的说明，如 “最新价上破 5800”</summary>
        public string getAlarmConditionStr()
        {
            return getAlarmTypeString(this) + " " + Num;
        }

        /// <summary>条件名去掉编号，如 “最新价上破”</summary>
        public string getAlarmTypeString(Alarm alarm)
        {
            // Drops the five-character prefix, so YJ003今日涨幅大于 becomes 今日涨幅大于.
            return alarm.Condition.ToString().Substring(5);
        }

        /// <summary>
        /// 行情是否满足条件：上破、下破比最新价，涨幅、跌幅比相对昨收的百分比
        /// </summary>
        public bool IsMet(GoldMarket quote)
        {
            // Num must be invariant-culture numeric text; anything else makes Parse throw.
            double value = double.Parse(Num, CultureInfo.InvariantCulture);
            double last = quote.QuoInfo.dbSXJ, prevClose = quote.QuoInfo.dbSJZSP;
            // The rise is a percentage of the previous close. With a previous close of 5000 and a
            // last price of 5100, rise is 2, so YJ003 with Num 1.5 is met and YJ005 is not (-2 >
            // 1.5 is false). A previous close of zero counts as no change.
            double rise = prevClose == 0 ? 0 : (last - prevClose) / prevClose * 100;
            switch (Condition)
            {
                case AlarmCondition.YJ001最新价上破: return last > value;
                case AlarmCondition.YJ002最新价下破: return last < value;
                case AlarmCondition.YJ003今日涨幅大于: return rise > value;
                case AlarmCondition.YJ004今日涨幅小于: return rise < value;
                case AlarmCondition.YJ005今日跌幅大于: return -rise > value;
                case AlarmCondition.YJ006今日跌幅小于: return -rise < value;
                // Any other condition value, such as Notice, never matches.
                default: return false;
            }
        }
    }

    /// <summary>
    /// 稍后提醒的预警
    /// </summary>
    public class DelayAlarm
    {
        public AlarmCondition State;
        public int OriginalAlarmId;
        public Guid OriginalId;
        public int DelayCount;
        public DateTime CreateTime;
        public DateTime ModifyTime;
        public int TouchPadId;
        public int ShopId;
        public int CompanyId;
    }
}
