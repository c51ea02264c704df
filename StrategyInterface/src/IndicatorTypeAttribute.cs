using System;

namespace StrategyInterface
{
    /// <summary>
    /// Marks an IndicatorType member with the number of its curves and whether it is a price
    /// indicator (drawn on the price chart).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class IndicatorTypeAttribute : Attribute
    {
        public int CurvesCount { get; set; } = 1;

        public bool IsPriceIndicator { get; set; }
    }
}
