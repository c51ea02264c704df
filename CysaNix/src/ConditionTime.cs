/*
 * Decides whether a DateTime lies inside a daily time-of-day window, optionally only on chosen
 * weekdays. GetResult rejects any non-DateTime argument with ArgumentException, applies the
 * weekday filter first, then anchors Start and End to the argument's own date and compares; a
 * Start later than End is read as a window wrapping past midnight.
 */
using System;
using StrategyInterface;

namespace CysaNix
{
    public class ConditionTime : ICondition
    {
        public int ID
        {
            get { return 0; }
        }

        public string Name
        {
            get { return "Временной интервал"; }
        }

        public ConditionType CondType
        {
            get { return ConditionType.datetime; }
        }

        public string Description
        {
            get { return "Временной интервал"; }
        }

        public bool DayOfWeekFilter { get; private set; }

        public int[] DaysOfWeek { get; private set; }

        public TimeSpan Start { get; private set; }

        public TimeSpan End { get; private set; }

        public ConditionTime(TimeSpan Start, TimeSpan End, bool DayOfWeekFilter, int[] DaysOfWeek)
        {
            this.Start = Start;
            this.End = End;
            this.DayOfWeekFilter = DayOfWeekFilter;
            this.DaysOfWeek = DaysOfWeek;
        }

        public bool GetResult(object param)
        {
            if (param is DateTime)
            {
                DateTime ServerTime = (DateTime)param;

                // Weekdays are matched as ints against DayOfWeek, where Sunday is 0 and Saturday
                // 6; with the filter on, a null DaysOfWeek makes Array.Exists throw
                // ArgumentNullException.
                if (DayOfWeekFilter && Array.Exists(DaysOfWeek, delegate(int a)
                {
                    return a == (int)ServerTime.DayOfWeek;

                }) == false)
                {
                    return false;
                }

                DateTime start = ServerTime.Date.Add(Start);
                DateTime end = ServerTime.Date.Add(End);

                if (Start <= End)
                {
                    return ServerTime >= start && ServerTime <= end;
                }
                else
                {
                    // Wrapped window, e.g. Start 22:00 and End 02:00: 23:00 is not between 02:00
                    // and 22:00, so true; 12:00 is, so false; the exact bounds give false here.
                    return !(ServerTime >= end && ServerTime <= start);
                }
            }
            else
                throw new System.ArgumentException("ConditionTime Параметр не является типом DateTime", "param");
        }
    }
}
