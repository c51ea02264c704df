/*
 * Settings-page date/time picker with a value, a MinDate to MaxDate range, a format that starts as
 * Long, and a custom format string.
 */
using System;

namespace StrategyInterface
{
    public class S_DateTimePicker : S_Control
    {
        public DateTime Value { get; set; }

        public DateTime MinDate { get; set; }

        public DateTime MaxDate { get; set; }

        public DTPickerFormat Format { get; set; } = DTPickerFormat.Long;

        public string CustomFormat { get; set; }
    }
}
