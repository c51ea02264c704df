using System;

namespace HistoryProviders
{
    /// <summary>
    /// Один бар истории котировок
    /// </summary>
    public interface IHistoryRow
    {
        string TICKER { get; }
        /// <summary>
        /// Период бара в минутах
        /// </summary>
        int PER { get; }
        DateTime OPEN_TIME { get; }
        decimal OPEN { get; }
        decimal HIGH { get; }
        decimal LOW { get; }
        decimal CLOSE { get; }
        decimal VOLUME { get; }
    }
}
