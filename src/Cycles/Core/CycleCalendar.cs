using System;
using PublicLib.Struct;

namespace Cycles.Core
{
    /// <summary>
    /// 周期日历：一个时间所在的 K线周期的起点
    /// </summary>
    public class CycleCalendar
    {
        public DateTime PeriodStart(DateTime time, CycleType cycle)
        {
            switch (cycle)
            {
                case CycleType.Mins1: return Minutes(time, 1);
                case CycleType.Mins5: return Minutes(time, 5);
                case CycleType.Mins15: return Minutes(time, 15);
                case CycleType.Mins30: return Minutes(time, 30);
                case CycleType.Mins60: return Minutes(time, 60);
                case CycleType.Mins120: return Minutes(time, 120);
                case CycleType.Mins240: return Minutes(time, 240);
                case CycleType.Mins480: return Minutes(time, 480);
                // Weeks start on Monday. Sunday (0) maps to 6, so a Sunday steps back six days.
                case CycleType.Week: return time.Date.AddDays(-(((int)time.DayOfWeek + 6) % 7));
                case CycleType.Month: return new DateTime(time.Year, time.Month, 1);
                // Start month of the quarter: month 5 gives (4 / 3) * 3 + 1 = 4.
                case CycleType.Season: return new DateTime(time.Year, (time.Month - 1) / 3 * 3 + 1, 1);
                case CycleType.Year: return new DateTime(time.Year, 1, 1);
                case CycleType.Minute: return Minutes(time, 1);
                // Any other cycle starts at midnight of the same day.
                default: return time.Date;
            }
        }

        private static DateTime Minutes(DateTime time, int minutes)
        {
            // Floors the minutes since midnight, so buckets restart each day. Example: 13:50 with
            // 240 gives 830 / 240 * 240 = 720, i.e. 12:00.
            return time.Date.AddMinutes((int)time.TimeOfDay.TotalMinutes / minutes * minutes);
        }
    }
}
