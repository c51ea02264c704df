/*
 * Holds the tester report's shared date interval and the page size chosen for each list, and
 * announces a new filter for a list when either changes. The four size choices are kept as indexes
 * into PageSizeValues or CandlesLimitValues. The constructor reads them from the config file and
 * Save writes them back, while the dates start as today to tomorrow and are never saved. Each
 * filter lambda reads the fields when it is called, so it always uses the current dates.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using IxriLia.Components.Log;
using StrategyInterface;

namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Фильтр отчета тестера: общий интервал дат и размеры страниц списков
    /// </summary>
    public class StatementFilter : INotifyPropertyChanged
    {
        private static readonly string ConfigFile = Path.Combine(Program.ConfigPath, "TesterFilter.cfg");

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<FilterChangedEventArgs<ITrade>> TradesFilterChanged;
        public event EventHandler<FilterChangedEventArgs<FullTrade>> FTradesFilterChanged;
        public event EventHandler<FilterChangedEventArgs<LogRow>> LogFilterChanged;
        public event EventHandler<FilterChangedEventArgs<ICandleInfo>> CandlesFilterChanged;

        public int[] PageSizeValues { get; } = { 50, 100, 500, 1000, 5000 };
        public int[] CandlesLimitValues { get; } = { 100, 200, 500, 1000, 5000 };

        private DateTime beginDate = DateTime.Today, endDate = DateTime.Today.AddDays(1);
        private int tradesIndex = 1, fTradesIndex = 1, logIndex = 1, candlesIndex = 2;

        public StatementFilter()
        {
            // Сохраненные индексы: четыре числа через ';'
            try
            {
                // With no file the field defaults stay: index 1 (100 rows) for trades, full trades
                // and log, and index 2 (500) for candles.
                if (File.Exists(ConfigFile))
                {
                    // int.Parse throws on a piece that is not a number, and fewer than four pieces
                    // throw when v[3] is read. Fields assigned before the throw keep their new
                    // values, and the exception is only logged.
                    var v = File.ReadAllText(ConfigFile).Split(';').Select(int.Parse).ToArray();
                    tradesIndex = v[0]; fTradesIndex = v[1]; logIndex = v[2]; candlesIndex = v[3];
                }
            }
            catch (Exception e)
            {
                LogHelper.WarnException(e.Message, e);
            }
        }

        public DateTime BeginDate { get { return beginDate; } set { if (beginDate != value) { beginDate = value; OnDatesChanged(nameof(BeginDate)); } } }
        public DateTime EndDate { get { return endDate; } set { if (endDate != value) { endDate = value; OnDatesChanged(nameof(EndDate)); } } }

        public int TradesPageSize => PageSizeValues[tradesIndex];
        public int FTradesPageSize => PageSizeValues[fTradesIndex];
        public int LogPageSize => PageSizeValues[logIndex];
        public int CandlesLimit => CandlesLimitValues[candlesIndex];

        /// <summary>
        /// Negative values are ignored, so a selector that reports no selection (-1) leaves the
        /// choice unchanged. A changed index raises only this list's filter event, not
        /// PropertyChanged.
        /// </summary>
        public int TradesPageSizeSelectedIndex { get { return tradesIndex; } set { if (value >= 0 && value != tradesIndex) { tradesIndex = value; RaiseTrades(); } } }
        public int FTradesPageSizeSelectedIndex { get { return fTradesIndex; } set { if (value >= 0 && value != fTradesIndex) { fTradesIndex = value; RaiseFTrades(); } } }
        public int LogPageSizeSelectedIndex { get { return logIndex; } set { if (value >= 0 && value != logIndex) { logIndex = value; RaiseLog(); } } }
        public int CandlesLimitSelectedIndex { get { return candlesIndex; } set { if (value >= 0 && value != candlesIndex) { candlesIndex = value; RaiseCandles(); } } }

        public Func<ICandleInfo, bool> GetCandlesFilter() => a => a.DateTime >= beginDate && a.DateTime <= endDate;
        public Func<IIndicatorValueEx, bool> GetIndValuesFilter() => a => a.DateTime >= beginDate && a.DateTime <= endDate;

        public void Save()
        {
            try
            {
                // Writes the same four-number layout the constructor parses; a write failure is
                // logged, not thrown.
                File.WriteAllText(ConfigFile, $"{tradesIndex};{fTradesIndex};{logIndex};{candlesIndex}");
            }
            catch (Exception e)
            {
                LogHelper.WarnException(e.Message, e);
            }
        }

        private void OnDatesChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            // Every list filter depends on the dates, so all four lists are told to refilter.
            RaiseTrades(); RaiseFTrades(); RaiseLog(); RaiseCandles();
        }

        private void RaiseTrades() => TradesFilterChanged?.Invoke(this, new FilterChangedEventArgs<ITrade>(TradesPageSize, a => a.DateTime >= beginDate && a.DateTime <= endDate));
        /// <summary>
        /// Full trades are matched by overlap with the interval. E.g. for 10..20, a trade opened on
        /// 5 and closed on 12 passes.
        /// </summary>
        private void RaiseFTrades() => FTradesFilterChanged?.Invoke(this, new FilterChangedEventArgs<FullTrade>(FTradesPageSize, a => a.CLOSE_DATETIME >= beginDate && a.OPEN_DATETIME <= endDate));
        private void RaiseLog() => LogFilterChanged?.Invoke(this, new FilterChangedEventArgs<LogRow>(LogPageSize, a => a.ServerTime >= beginDate && a.ServerTime <= endDate));
        private void RaiseCandles() => CandlesFilterChanged?.Invoke(this, new FilterChangedEventArgs<ICandleInfo>(CandlesLimit, GetCandlesFilter()));
    }
}
