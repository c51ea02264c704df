/*
 * One price candle: its time, its open, high, low and close prices, and its volume as a decimal.
 */
using System;

namespace StrategyInterface
{
    public interface ICandleInfo
    {
        DateTime DateTime { get; }
        decimal Open { get; }
        decimal High { get; }
        decimal Low { get; }
        decimal Close { get; }
        decimal Volume { get; }
    }
}
