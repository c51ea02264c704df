using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IxriLia.Connector;
using CandleInterval = QuikLuaConnector.DataStructures.CandleInterval;

namespace HistoryProviders
{
    /// <summary>
    /// Минутные свечи из терминала QUIK (getCandles через коннектор)
    /// </summary>
    public class QuikHistoryProvider
    {
        public string name => "QUIK";

        /// <summary>
        /// Запрашивает минутные свечи за интервал; callback получает пустой список, если терминал
        /// не подключен или свечей нет
        /// </summary>
        public void GetHistory(string classCode, string secCode, DateTime from, DateTime to, Action<List<IHistoryRow>> callback, CancellationToken cToken, Action<int> progress)
        {
            if (!ConnectorHelper.Connector.IsTerminalConnected)
            {
                callback(new List<IHistoryRow>());
                return;
            }

            ConnectorHelper.Connector.getCandles(classCode, secCode, from, to, CandleInterval.M1,
                candles => callback((candles ?? new StrategyInterface.ICandleInfo[0])
                    .Select(c => (IHistoryRow)new HistoryRow(secCode, 1, c.DateTime, c.Open, c.High, c.Low, c.Close, c.Volume)).ToList()),
                cToken, progress);
        }
    }
}
