/*
 * Immutable candle for ICandleInfo: the constructor sets all six values once and they stay
 * read-only. QuikConnector copies each terminal candle into one instead of wrapping the terminal
 * object.
 */
using System;
using StrategyInterface;

namespace IxriLia.Connector.DataStructures
{
    /// <summary>
    /// Свеча
    /// </summary>
    public class CandleInfo : ICandleInfo
    {
        public DateTime DateTime { get; }
        public decimal Open { get; }
        public decimal High { get; }
        public decimal Low { get; }
        public decimal Close { get; }
        public decimal Volume { get; }

        public CandleInfo(DateTime dateTime, decimal open, decimal high, decimal low, decimal close, decimal volume)
        {
            DateTime = dateTime;
            Open = open;
            High = high;
            Low = low;
            Close = close;
            Volume = volume;
        }
    }
}
