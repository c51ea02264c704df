/*
 * Handles row selection and filter changes in the trading log dialog by rebuilding the data behind
 * the dependent grids. Selecting a history row regroups that day's closed trade operations into
 * per-security summaries for the by-date grid. Selecting an open position shows that position's
 * trades in the second trade grid. Filter edits refresh the tables, and only date-range edits also
 * redraw the chart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using IxriLia.Dialogs.Components;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm : Form
    {
        private void HistoryInfoBS_PositionChanged(object sender, EventArgs e)
        {
            // The bounds check gives null when nothing is selected, for example when the list is
            // empty and Position is -1.
            TradingLogForm.HistoryInformation current = this.HistoryInfoBS.Position >= 0 && this.HistoryInfoBS.Position < this.HistoryInfoBS.Count ? (TradingLogForm.HistoryInformation)this.HistoryInfoBS.Current : null;
            // Summaries are built only when the trade grid is bound to a PagedList; they come from
            // its BaseList.
            if (current != null && this.TradeOperationBS.DataSource is PagedList<TradingLogForm.TradeOperation> dataSource)
            {
                DateTime date = current.Date;
                // The where clause fixes the date, so groups differ only by account, client code
                // and security. For example, operations with profits 50, -20 and 30 in one group
                // give a profit of 60, a count of 3, a win average of 40, a loss average of -20, a
                // max of 50 and a min of -20.
                IEnumerable<TradingLogForm.HistoryInformation> history =
                    from Operation in dataSource.BaseList
                    where Operation.CLOSE_DATETIME.Date == date
                    group Operation by new
                    {
                        // Every row in the group has the same date because of the where filter, so
                        // the date key only carries the value through to the result.
                        date = Operation.CLOSE_DATETIME.Date,
                        account = Operation.ACCOUNT,
                        clientcode = Operation.CLIENTCODE,
                        seccode = Operation.SECCODE
                    } into SecGroup
                    orderby SecGroup.Key.date, SecGroup.Key.account, SecGroup.Key.clientcode, SecGroup.Key.seccode
                    select new TradingLogForm.HistoryInformation(
                        SecGroup.Key.account,
                        SecGroup.Key.clientcode,
                        SecGroup.Key.seccode,
                        SecGroup.Key.date,
                        SecGroup.Sum(x => x.YIELD),
                        SecGroup.Sum(x => x.PROFIT),
                        SecGroup.Sum(x => x.SUM_COMMISSION),
                        SecGroup.Sum(x => x.SUM_TSCOMMISSION),
                        SecGroup.Sum(x => x.SUM_CLEARINGCOMMISSION),
                        SecGroup.Sum(x => x.SUM_EXCHANGECOMMISSION),
                        SecGroup.Sum(x => x.SUM_TRADINGSYSTEMCOMMISSION),
                        SecGroup.Sum(x => x.BROKER_COMMISSION),
                        SecGroup.Count(),
                        SecGroup.Sum(x => x.TRADES_COUNT),
                        SecGroup.Sum(x => x.SUM_VOLUME),
                        SecGroup.Where(a => a.PROFIT > 0M).Count() > 0 ? SecGroup.Where(a => a.PROFIT > 0M).Average(x => x.PROFIT) : 0M,
                        SecGroup.Where(a => a.PROFIT < 0M).Count() > 0 ? SecGroup.Where(a => a.PROFIT < 0M).Average(x => x.PROFIT) : 0M,
                        SecGroup.Where(a => a.PROFIT > 0M).Count(),
                        SecGroup.Where(a => a.PROFIT < 0M).Count(),
                        SecGroup.Where(a => a.IS_LONG).Count(),
                        SecGroup.Where(a => !a.IS_LONG).Count(),
                        SecGroup.Max(a => a.PROFIT),
                        SecGroup.Min(a => a.PROFIT));
                this.HistoryInfoByDateBS.DataSource = new SortableBindingList<TradingLogForm.HistoryInformation>(history);
                this.HistoryInfoByDateBS.Sort = "Date";
            }
            else
            {
                // With no selection, or no paged trade list, the by-date grid is emptied.
                this.HistoryInfoByDateBS.Sort = null;
                this.HistoryInfoByDateBS.DataSource = null;
            }
        }

        private void OpenPositionsBS_PositionChanged(object sender, EventArgs e)
        {
            TradingLogForm.OpenPositions current = this.OpenPositionsBS.Position >= 0 && this.OpenPositionsBS.Position < this.OpenPositionsBS.Count ? (TradingLogForm.OpenPositions)this.OpenPositionsBS.Current : null;
            if (current != null)
            {
                // The trade grid is bound to a new sortable list built from the position's Trades
                // each time the selection moves.
                this.dbTradeBS2.DataSource = new SortableBindingList<TradingLogForm.dbTrade>(current.Trades);
                this.dbTradeBS2.Sort = "DateTime";
            }
            else
            {
                this.dbTradeBS2.Sort = null;
                this.dbTradeBS2.DataSource = null;
            }
        }

        private void TFilter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any change to the date range, the IsReal flag, or the account and security filters
            // reloads the tables.
            if (e.PropertyName == "Start" || e.PropertyName == "End" || e.PropertyName == "StartDT" || e.PropertyName == "EndDT" || (e.PropertyName == "IsReal" || e.PropertyName == "AllSecurities") || (e.PropertyName == "AllAccounts" || e.PropertyName == "AccountFilter" || e.PropertyName == "SecFilter"))
                this.TablesUpdateAsync();
            // Only the four date-range properties go on to redraw the chart; other filter changes
            // return here.
            if (!(e.PropertyName == "Start") && !(e.PropertyName == "End") && (!(e.PropertyName == "StartDT") && !(e.PropertyName == "EndDT")))
                return;
            this.UpdateChartData();
        }

        private void UpadateButton_Click(object sender, EventArgs e)
        {
            // Filters are reapplied first so that the table reload and the chart redraw below use
            // the current filter values.
            this.TFilter.UpdateFilters();
            this.TablesUpdateAsync();
            this.UpdateChartData();
        }
    }
}
