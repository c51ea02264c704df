/*
 * Time condition contract exposing the same window and day filter that TimeParams stores.
 */
using System;

namespace CysaNix
{
    public interface IConditionTime : ICondition
    {
        TimeSpan Start { get; }
        TimeSpan End { get; }

        bool DayOfWeekFilter { get; }
        int[] DaysOfWeek { get; }
    }
}
