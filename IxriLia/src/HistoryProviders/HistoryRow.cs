/*
 * Stores one immutable price bar. The constructor sets every value once, as given and without
 * checks, and the get-only properties expose them through IHistoryRow.
 */
using System;

namespace HistoryProviders
{
    public class HistoryRow : IHistoryRow
    {
        public string TICKER { get; }
        public int PER { get; }
        public DateTime OPEN_TIME { get; }
        public decimal OPEN { get; }
        public decimal HIGH { get; }
        public decimal LOW { get; }
        public decimal CLOSE { get; }
        public decimal VOLUME { get; }

        public HistoryRow(string ticker, int per, DateTime openTime, decimal open, decimal high, decimal low, decimal close, decimal volume)
        {
            TICKER = ticker;
            PER = per;
            OPEN_TIME = openTime;
            OPEN = open;
            HIGH = high;
            LOW = low;
            CLOSE = close;
            VOLUME = volume;
        }
    }
}
