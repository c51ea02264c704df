using System;

namespace StrategyInterface
{
    /// <summary>
    /// Indicator value of one candle: one value a curve.
    /// </summary>
    public interface IIndicatorValueEx
    {
        DateTime DateTime { get; }
        ICurveValue[] Values { get; }
        /// <summary>
        /// Number of curves.
        /// </summary>
        int Length { get; }
        /// <summary>
        /// Value of the curve with the given index.
        /// </summary>
        decimal this[int curve] { get; }
    }
}
