using System;

namespace StrategyInterface
{
    /// <summary>
    /// Indicator value in the old format.
    /// </summary>
    public interface IIndicatorValue
    {
        DateTime DateTime { get; }
        decimal[] Values { get; }
        bool DoesExist { get; }
    }
}
