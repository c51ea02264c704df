/*
 * Groups, as public fields set one by one, the lists a log refresh hands back: trades,
 * commissions, trade operations, open positions, summaries by security and by account, and history
 * rows.
 */
using System.Collections.Generic;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Результат фонового обновления таблиц журнала
        /// </summary>
        public class DataResult
        {
            public List<dbTrade> Trades;
            public List<dbСommissions> Commissions;
            public List<TradeOperation> TradeOperationList;
            public List<OpenPositions> OpenPositionsList;
            public List<SummaryInformation> SummaryBySec;
            public List<SummaryInformation> SummaryByAccount;
            public List<HistoryInformation> HistoryInfo;
        }
    }
}
