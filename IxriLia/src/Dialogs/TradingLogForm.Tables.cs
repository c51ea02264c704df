/*
 * Loads the trading log's tables and its cumulative profit chart from one DataResult, colors grid
 * cells by their values, and writes commission edits to the database. TablesUpdateCallBack moves
 * the work onto the UI thread with Invoke. It binds paged or sortable lists to the binding
 * sources, then calls DrawAccountHistory, which builds a positive and a negative series of running
 * profit and ends with Change_AccountGraph_XAxisScale(100) to show the full range. AnchorTradeId
 * is shared form state: the callback reads it to choose the trades page and then resets it to
 * zero. For commissions, CellValidating normalizes decimal text and dbСommissions_PropertyChanged
 * writes each changed property to the Commission table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Controls;
using IxriLia.Properties;
using StrategyInterface;
using System.Data.SQLite;
using QuikLuaConnector;
using NLog;
using IxriLia.Components;
using System.Collections;
using System.Windows.Forms.DataVisualization.Charting;
using IxriLia.Connector;
using static IxriLia.Dialogs.TradingLogForm;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm : Form
    {
        #region Таблицы


        #region Получение данных

        /// <summary>
        /// Receives a finished data load. A null Result changes nothing, and the tab control stays
        /// in whatever state it was. Control.Invoke runs the body synchronously on the form's
        /// thread, so the caller waits until every table, both charts and the layout pass are done
        /// and the loading panel is hidden.
        /// </summary>
        private void TablesUpdateCallBack(DataResult Result)
        {
            if (Result != null)
            {
                Invoke(new Action(() =>
                {
                    #region Таблица операций

                    #region Интерфейс
                    // Page size comes from the TradingLogTradesLimit setting. By default the last
                    // page, the one with the newest trades, is shown, because TradesToGo starts at
                    // TotalPages.
                    PagedList<dbTrade> TradesPagedList = new PagedList<dbTrade>(Result.Trades, Settings.Default.TradingLogTradesLimit);
                    int TradesToGo = TradesPagedList.TotalPages;

                    // A positive AnchorTradeId asks to keep a specific trade in view. If no trade
                    // in the list has that Id, the last page is used.
                    if (AnchorTradeId > 0)//после пересчета стратегии 
                    {
                        // SingleOrDefault returns null when no trade matches and throws
                        // InvalidOperationException when two trades share the Id, so Ids are
                        // expected to be unique in Result.Trades.
                        var Anchor = TradesPagedList.BaseList.SingleOrDefault(a => a.Id == AnchorTradeId);

                        if (Anchor != null)
                        {
                            // Converts the anchor's zero-based list index to a one-based page
                            // number. For example, index 57 with page size 50 gives (57 + 1) / 50
                            // = 1.16, which rounds up to page 2. An anchor at index 49 gives
                            // exactly page 1.
                            TradesToGo = Convert.ToInt32(Math.Ceiling((decimal)(TradesPagedList.BaseList.IndexOf(Anchor) + 1) / TradesPagedList.PageSize));
                        }
                    }

                    // The page is set before the list is bound, so the grid's first view is
                    // already the chosen page.
                    TradesPagedList.CurrentPageNumber = TradesToGo;
                    dbTradeBS.DataSource = TradesPagedList;
                    dbTradeBS.Sort = "DateTime";
                    // The label reads "current/total", for example "2/5".
                    TradesPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}", TradesPagedList.CurrentPageNumber, TradesPagedList.TotalPages);

                    // Cleared after use, so the next refresh opens on the last page again unless a
                    // new anchor is set.
                    AnchorTradeId = 0;
                    #endregion

                    #region Открытые позиции
                    // Open positions are not paged. The whole list is wrapped and sorted by
                    // OpenDate.
                    OpenPositionsBS.DataSource = new SortableBindingList<OpenPositions>(Result.OpenPositionsList);
                    OpenPositionsBS.Sort = "OpenDate";
                    #endregion

                    #endregion

                    #region Таблица сделок

                    // The closed-operations table uses its own page size setting,
                    // TradingLogTOLimit, and always opens on its last page. No anchor applies to
                    // it.
                    PagedList<TradeOperation> TOPagedList = new PagedList<TradeOperation>(Result.TradeOperationList, Settings.Default.TradingLogTOLimit);
                    TOPagedList.CurrentPageNumber = TOPagedList.TotalPages;
                    TradeOperationBS.DataSource = TOPagedList;
                    TradeOperationBS.Sort = "CLOSE_DATETIME";
                    TOPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}", TOPagedList.CurrentPageNumber, TOPagedList.TotalPages);
                    #endregion



                    #region Опознание комиссии для тикера
                    // The commission grid is bound here. Edits made in it reach the database
                    // through CellValidating and dbСommissions_PropertyChanged further below.
                    dbСommissionsBS.DataSource = new SortableBindingList<dbСommissions>(Result.Commissions);
                    dbСommissionsBS.Sort = "Account";
                    #endregion

                    #region Сводная таблица по бумагам
                    SummaryInfoBySecurityBS.DataSource = new SortableBindingList<SummaryInformation>(Result.SummaryBySec);
                    #endregion

                    #region Сводная таблица по счетам
                    SummaryInfoByAccountBS.DataSource = new SortableBindingList<SummaryInformation>(Result.SummaryByAccount);
                    #endregion

                    #region История
                    HistoryInfoBS.DataSource = new SortableBindingList<HistoryInformation>(Result.HistoryInfo);
                    HistoryInfoBS.Sort = "Date";
                    // The history grid and both charts come from the same Result, so the tables
                    // and charts always show one consistent load.
                    DrawHistoryInformation(Result.HistoryInfo);
                    // The account chart is drawn from the full operation list, not from the
                    // current page of the operations table.
                    DrawAccountHistory(Result.TradeOperationList);
                    #endregion

                    //активация таблиц
                    TradingLogTabControl.Enabled = true;

                    //перерисовка
                    ProcessAllControls(TradingLogTabControl, a => { a.PerformLayout(); });
                    // Runs only after the tab control is enabled and laid out, so the panel is not
                    // removed before the data is visible.
                    HideLoadingPanel();
                }));
            }
        }

        //Обрабатывает каждый контрол на форме
        private void ProcessAllControls(Control rootControl, Action<Control> action)
        {
            // Walks the control tree depth first. Each child's descendants get the action before
            // the child itself. The root control passed in does not get the action, only its
            // descendants.
            foreach (Control ctl in rootControl.Controls)
            {
                ProcessAllControls(ctl, action);
                action(ctl);
            }
        }

        #endregion

        #region Отображение данных

        private void TradesDGV_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The bounds check below returns early when the grid's BindingSource does not hold an
            // IList<dbTrade>. In that case nothing is formatted. The row index is then used
            // directly as an index into that list.
            DataGridView dgv = sender as DataGridView;
            //Проверка на возможность форматирования ячеек
            //(возможна ситуация когда операции форматирования производятся при отсутствии соответствующих строковых индексов)
            var LinkedList = (dgv?.DataSource as BindingSource)?.DataSource as IList<dbTrade>;
            if (LinkedList == null ||
                e.RowIndex < 0 ||
                e.RowIndex > LinkedList.Count - 1 ||
                e.ColumnIndex < 0 ||
                e.ColumnIndex > dgv.Columns.Count - 1) return;

            //Операции
            dbTrade obj = LinkedList[e.RowIndex];
            string CellName = dgv.Columns[e.ColumnIndex].DataPropertyName;

            // A trade with Use set to false is shown greyed out. Its Use_Format cell is shown in
            // red instead, so the exclusion stands out. The early return skips the Buy/Sell
            // coloring for such rows.
            if (!obj.Use)
            {
                if (CellName == "Use_Format" && !obj.Use)
                {
                    e.CellStyle.ForeColor = Color.Red;
                }
                else
                {
                    e.CellStyle.ForeColor = Color.LightGray;
                    e.CellStyle.SelectionForeColor = Color.LightGray;
                }

                return;
            }

            // Only the Operation_Format column is colored. Buy gets the BUY palette from Colors,
            // and every other Operation value gets the SELL palette. Setting the selection colors
            // too keeps the color visible when the row is selected.
            if (CellName == "Operation_Format")
            {
                if (obj.Operation == Operation.Buy)
                {
                    e.CellStyle.BackColor = Colors["BUYBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["BUYSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["BUYTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["BUYTextColor"];
                }
                else
                {
                    e.CellStyle.BackColor = Colors["SELLBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["SELLSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["SELLTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["SELLTextColor"];
                }
            }
            return;
        }

        private void TOTradesDGV_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Unlike the other handlers, this one checks bounds against the grid's own Rows and
            // Columns instead of a bound list. It decides what to do from the type of the cell
            // value.
            DataGridView dgv = sender as DataGridView;
            //Проверка на возможность форматирования ячеек
            //(возможна ситуация когда операции форматирования производятся при отсутствии соответствующих строковых индексов)
            if (e.RowIndex < 0 || e.ColumnIndex < 0 ||
                e.RowIndex > dgv.Rows.Count - 1 ||
                e.ColumnIndex > dgv.Columns.Count - 1) return;

            // Any cell whose value is an Operation gets colored, whatever its column. Buy uses the
            // BUY palette, and any other value uses the SELL palette.
            if (e.Value is Operation)
            {
                Operation operation = (Operation)e.Value;
                if (operation == Operation.Buy)
                {
                    e.CellStyle.BackColor = Colors["BUYBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["BUYSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["BUYTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["BUYTextColor"];
                }
                else
                {
                    e.CellStyle.BackColor = Colors["SELLBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["SELLSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["SELLTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["SELLTextColor"];
                }

                // The enum is replaced by Russian display text for Buy and Sell. Any other
                // Operation value keeps the SELL colors and its original value.
                switch (operation)
                {
                    case Operation.Buy:
                        e.Value = "Покупка";
                        break;
                    case Operation.Sell:
                        e.Value = "Продажа";
                        break;
                }
            }
            return;
        }

        private void TradeOperationDGV_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            //Проверка на возможность форматирования ячеек
            //(возможна ситуация когда операции форматирования производятся при отсутствии соответствующих строковых индексов)
            var LinkedList = (dgv?.DataSource as BindingSource)?.DataSource as IList<TradeOperation>;
            if (LinkedList == null ||
                e.RowIndex < 0 ||
                e.RowIndex > LinkedList.Count - 1 ||
                e.ColumnIndex < 0 ||
                e.ColumnIndex > dgv.Columns.Count - 1) return;

            TradeOperation obj = LinkedList[e.RowIndex];
            string CellName = dgv.Columns[e.ColumnIndex].DataPropertyName;

            // The OPERATION column is colored by IS_LONG: a long operation uses the BUY palette
            // and a short one uses the SELL palette.
            if (CellName == "OPERATION")
            {
                if (obj.IS_LONG)
                {
                    e.CellStyle.BackColor = Colors["BUYBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["BUYSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["BUYTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["BUYTextColor"];
                }
                else
                {
                    e.CellStyle.BackColor = Colors["SELLBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["SELLSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["SELLTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["SELLTextColor"];
                }
            }
            else if (CellName == "PROFIT")
            {
                if (obj.PROFIT > 0m)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.PROFIT < 0m)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "YIELD")
            {
                if (obj.YIELD > 0m)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.YIELD < 0m)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "YIELD_IN_POINTS_FORMAT")
            {
                if (obj.YIELD_IN_POINTS > 0m)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.YIELD_IN_POINTS < 0m)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            return;
        }

        private void HistoryInformation_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            //Проверка на возможность форматирования ячеек
            //(возможна ситуация когда операции форматирования производятся при отсутствии соответствующих строковых индексов)
            var LinkedList = (dgv?.DataSource as BindingSource)?.DataSource as BindingList<HistoryInformation>;
            if (LinkedList == null ||
                e.RowIndex < 0 ||
                e.RowIndex > LinkedList.Count - 1 ||
                e.ColumnIndex < 0 ||
                e.ColumnIndex > dgv.Columns.Count - 1) return;

            HistoryInformation obj = LinkedList[e.RowIndex];
            string CellName = dgv.Columns[e.ColumnIndex].DataPropertyName;

            // Profit, Yield, MinProfit and MaxProfit are dark green above zero and red below zero.
            // Zero keeps the default color.
            if (CellName == "Profit")
            {
                if (obj.Profit > 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.Profit < 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "Yield")
            {
                if (obj.Yield > 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.Yield < 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "AvProfitAvLoss")
            {
                if (obj.AvProfitAvLoss > 1)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.AvProfitAvLoss > 0 && obj.AvProfitAvLoss < 1)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "MinProfit")
            {
                if (obj.MinProfit > 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.MinProfit < 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "MaxProfit")
            {
                if (obj.MaxProfit > 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.MaxProfit < 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "AvLoss")
            {
                if (obj.AvLoss != 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "AvProfit")
            {
                if (obj.AvProfit != 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
            }
            else if (CellName == "LossCount")
            {
                if (obj.LossCount != 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "ProfitCount")
            {
                if (obj.ProfitCount != 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
            }

            return;
        }

        private void SummaryInformation_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            //Проверка на возможность форматирования ячеек
            //(возможна ситуация когда операции форматирования производятся при отсутствии соответствующих строковых индексов)
            var LinkedList = (dgv?.DataSource as BindingSource)?.DataSource as BindingList<SummaryInformation>;
            if (LinkedList == null ||
                e.RowIndex < 0 ||
                e.RowIndex > LinkedList.Count - 1 ||
                e.ColumnIndex < 0 ||
                e.ColumnIndex > dgv.Columns.Count - 1) return;

            SummaryInformation obj = LinkedList[e.RowIndex];
            string CellName = dgv.Columns[e.ColumnIndex].DataPropertyName;

            if (CellName == "Profit")
            {
                if (obj.Profit > 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.Profit < 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "Yield")
            {
                if (obj.Yield > 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.Yield < 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "AvProfitAvLoss")
            {
                if (obj.AvProfitAvLoss > 1)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
                else if (obj.AvProfitAvLoss > 0 && obj.AvProfitAvLoss < 1)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "AvLoss")
            {
                if (obj.AvLoss != 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "AvProfit")
            {
                if (obj.AvProfit != 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
            }
            else if (CellName == "LossCount")
            {
                if (obj.LossCount != 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (CellName == "ProfitCount")
            {
                if (obj.ProfitCount != 0)
                {
                    e.CellStyle.ForeColor = Color.DarkGreen;
                    e.CellStyle.SelectionForeColor = Color.DarkGreen;
                }
            }
        }

        private void OpenPositionsDGV_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            //Проверка на возможность форматирования ячеек
            //(возможна ситуация когда операции форматирования производятся при отсутствии соответствующих строковых индексов)
            var LinkedList = (dgv?.DataSource as BindingSource)?.DataSource as IList<OpenPositions>;
            if (LinkedList == null ||
                e.RowIndex < 0 ||
                e.RowIndex > LinkedList.Count - 1 ||
                e.ColumnIndex < 0 ||
                e.ColumnIndex > dgv.Columns.Count - 1) return;

            //Операции
            OpenPositions obj = LinkedList[e.RowIndex];
            string CellName = dgv.Columns[e.ColumnIndex].DataPropertyName;

            // The Operation column is colored by IsLong, with the BUY palette for long positions
            // and the SELL palette for short ones.
            if (CellName == "Operation")
            {
                if (obj.IsLong)
                {
                    e.CellStyle.BackColor = Colors["BUYBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["BUYSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["BUYTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["BUYTextColor"];
                }
                else
                {
                    e.CellStyle.BackColor = Colors["SELLBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["SELLSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["SELLTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["SELLTextColor"];
                }
            }
            else if (CellName == "Quantity")
            {
                if (obj.Quantity > 0)
                {
                    e.CellStyle.ForeColor = Color.Green;
                    e.CellStyle.SelectionForeColor = Color.Green;
                }
                else
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }

            return;
        }

        #endregion

        #region Взаимодействие

        /// <summary>
        /// Writes one changed commission property to its column in the Commission table, matched by
        /// the row's Id. Each recognized property name maps to a lowercase column name and a value
        /// formatted as SQL text.
        /// </summary>
        private void dbСommissions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            dbСommissions dbС = sender as dbСommissions;

            string PropName = string.Empty;
            string PropValue = string.Empty;

            switch (e.PropertyName)
            {
                case "Brocker_Open":
                    PropName = "brocker_open";
                    // Invariant culture keeps a point as the decimal separator, whatever the
                    // user's locale, so the number reads correctly as an SQL literal.
                    PropValue = dbС.Brocker_Open.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "Brocker_Close":
                    PropName = "brocker_close";
                    PropValue = dbС.Brocker_Close.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "IsPercent":
                    PropName = "type";
                    // The mapping is inverted: IsPercent true is stored as type 0 and false as
                    // type 1. Booleans elsewhere store 1 for true.
                    PropValue = dbС.IsPercent ? "0" : "1";
                    break;
                case "TS_Open":
                    PropName = "ts_open";
                    PropValue = dbС.TS_Open.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "TS_Close":
                    PropName = "ts_close";
                    PropValue = dbС.TS_Close.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "TS_Use":
                    PropName = "ts_use";
                    PropValue = dbС.TS_Use ? "1" : "0";
                    break;
            }

            // Example: changing Brocker_Open to 0.05 on the commission with Id 7 produces "UPDATE
            // Commission SET brocker_open=0.05 WHERE id=7;".
            string Query = string.Format("UPDATE Commission SET {0}={1} WHERE id={2};", PropName, PropValue, dbС.Id);
            #region Exception
            // Runs on the shared connection in IxriLia.Components.SQLiteDB.db, immediately on
            // every property change. There is no batching.
            IxriLia.Components.SQLiteDB.db.ExecuteNonQuery(Query);
            #endregion
        }

        /// <summary>
        /// Заготовка для ввода комиссий
        /// </summary>
        private void CommissionDGV_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Indices outside the grid are ignored. Only the four decimal commission columns are
            // checked, and the edit is never cancelled.
            DataGridView dgv = (DataGridView)sender;

            if (e.RowIndex < 0 ||
                e.ColumnIndex < 0 ||
                e.RowIndex > dgv.Rows.Count - 1 ||
                e.ColumnIndex > dgv.Columns.Count - 1) return;


            DataGridViewCell cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
            var CellName = dgv.Columns[e.ColumnIndex].DataPropertyName;

            switch (CellName)
            {
                case "Brocker_Open":
                case "Brocker_Close":
                case "TS_Open":
                case "TS_Close":

                    // The cast expects a string formatted value, which holds for text-box cells.
                    var FormatedValue = (string)e.FormattedValue;
                    decimal Temp = 0;
                    // The text is first parsed in the current culture. If that fails, points are
                    // replaced with commas and it is parsed again. For example, "0.5" fails in a
                    // comma-decimal locale, becomes "0,5", and that corrected string is stored as
                    // the cell value.
                    if (!decimal.TryParse(FormatedValue, out Temp))
                    {
                        FormatedValue = ((string)e.FormattedValue).Replace(".", ",");
                        if (!decimal.TryParse(FormatedValue, out Temp))
                        {
                            // Text that fails both parses is replaced by zero instead of keeping
                            // the edit open.
                            cell.Value = 0m;
                            return;
                        }
                        cell.Value = FormatedValue;
                    }

                    break;
            }
        }

        #endregion

        #endregion

        #region График доходности

        private void DrawAccountHistory(List<TradeOperation> TradeOperationList)
        {
            // A null list leaves the chart exactly as it was. An empty list clears both series and
            // adds no points.
            if (TradeOperationList == null) return;

            AccountGraph.SuspendLayout();

            // Every series in the chart is emptied, not only the two that are refilled below.
            foreach (var Series in AccountGraph.Series)
            {
                Series.Points.SuspendUpdates();
                while (Series.Points.Count > 0) Series.Points.RemoveAt(Series.Points.Count - 1);
                Series.Points.ResumeUpdates();
                Series.Points.Clear();
            }

            // Operations are ordered by close time, so the running total grows in the order that
            // results were realized.
            TradeOperationList = TradeOperationList.OrderBy(a => a.CLOSE_DATETIME).ToList();
            var PosSerPoints = AccountGraph.Series["AccountPosSeries"].Points;
            var NegSerPoints = AccountGraph.Series["AccountNegSeries"].Points;

            if (TradeOperationList.Count > 0)
            {
                // Both series start at zero at the earliest open time, which may come before the
                // first close time.
                DateTime Start = TradeOperationList.Min(a => a.OPEN_DATETIME);

                PosSerPoints.AddXY(Start, 0);
                NegSerPoints.AddXY(Start, 0);

                decimal YieldSum = 0;

                // YieldSum accumulates PROFIT. The positive series receives the total when it is
                // zero or more, else 0, and the negative series receives it when below zero, else
                // 0. Each point is therefore on exactly one series, with the other held at the
                // axis.
                foreach (var Operation in TradeOperationList)
                {
                    var Prev = YieldSum;
                    YieldSum += Operation.PROFIT;

                    // This branch runs when the total changes sign or moves from zero, unless Prev
                    // + YieldSum equals zero, which includes the case where both are zero. Because
                    // of that exclusion, fYSum − fPrev below can never be zero.
                    if (YieldSum * Prev <= decimal.Zero && decimal.Zero != YieldSum + Prev)
                    {
                        var fPrev = Convert.ToDouble(Prev);
                        var fYSum = Convert.ToDouble(YieldSum);
                        var fPrevPoint = PosSerPoints.Last().XValue;
                        var fCurPoint = Operation.CLOSE_DATETIME.ToOADate();

                        // Finds where the line from the previous point to the current one crosses
                        // zero by linear interpolation. For example, Prev = −200 at X = 10 and
                        // YieldSum = 300 at X = 20 give 10 + 200 × 10 / 500 = 14. The previous X
                        // is read from the positive series, whose last point is always the
                        // previous close time or Start.
                        var fCrossX = ((-fPrev) * (fCurPoint - fPrevPoint) / (fYSum - fPrev)) + (fPrevPoint);
                        // A zero point at the crossing is added to both series, so the positive
                        // and negative areas meet exactly on the axis instead of overlapping.
                        PosSerPoints.AddXY(DateTime.FromOADate(fCrossX), 0);
                        NegSerPoints.AddXY(DateTime.FromOADate(fCrossX), 0);
                        PosSerPoints.AddXY(Operation.CLOSE_DATETIME, YieldSum >= 0 ? YieldSum : 0);
                        NegSerPoints.AddXY(Operation.CLOSE_DATETIME, YieldSum < 0 ? YieldSum : 0);
                    }
                    else
                    {
                        PosSerPoints.AddXY(Operation.CLOSE_DATETIME, YieldSum >= 0 ? YieldSum : 0);
                        NegSerPoints.AddXY(Operation.CLOSE_DATETIME, YieldSum < 0 ? YieldSum : 0);
                    }
                }


                // The final total is held flat up to the end of the view. That end is the filter's
                // end date when one is set and it is earlier than the connector's server time.
                // Otherwise it is the server time.
                DateTime EndTime = TFilter.End && TFilter.EndDT < ConnectorHelper.Connector.ServerDateTime ?
                    TFilter.EndDT : ConnectorHelper.Connector.ServerDateTime;

                PosSerPoints.AddXY(EndTime, YieldSum >= 0 ? YieldSum : 0);
                NegSerPoints.AddXY(EndTime, YieldSum < 0 ? YieldSum : 0);
            }

            // The Y axis is rescaled for the new points, and then the X view is reset to show the
            // whole history.
            AccountGraph.ResumeLayout();

            //Перерасчет оси Y
            AccountGraph.ChartAreas[0].RecalculateAxesScale();
            //Перерасчет оси Х
            Change_AccountGraph_XAxisScale(100);
        }

        private void AGZoomAll_ToolStripButton_Click(object sender, EventArgs e)
        {
            // 100 means show the whole range. The zoom buttons pass +10 to narrow the current view
            // by ten percent and −10 to widen it by ten percent.
            Change_AccountGraph_XAxisScale(100);
        }

        private void AGZoomIn_ToolStripButton_Click(object sender, EventArgs e)
        {
            Change_AccountGraph_XAxisScale(+10);
        }

        private void AGZoomOut_ToolStripButton_Click(object sender, EventArgs e)
        {
            Change_AccountGraph_XAxisScale(-10);
        }

        private void Change_AccountGraph_XAxisScale(int Percent)
        {
            ChartArea ActiveCharArea = AccountGraph.ChartAreas[0];

            // Start and End are the smallest and largest X values across all series that have
            // points. With no points at all, DefaultIfEmpty makes both 0, and the method then
            // returns because the span is zero.
            double Start = AccountGraph
                .Series
                .Where(a => a.Points.Count > 0)
                .Select(a => a.Points.Min(x => x.XValue)).DefaultIfEmpty()
                .Min();
            double End = AccountGraph
                .Series
                .Where(a => a.Points.Count > 0)
                .Select(a => a.Points.Max(x => x.XValue)).DefaultIfEmpty()
                .Max();

            double ViewRangeSpan = End - Start;
            double ViewSpan = 0;

            // A percent strictly between 0 and 100 shrinks the current view size, and one strictly
            // between −100 and 0 enlarges it. For example, a 30-day view becomes 27 days at +10
            // and 33 days at −10. Before any zoom, the view size is NaN, so the full range is used
            // as the base.
            if (Percent == 100)
            {
                ViewSpan = End - Start;
            }
            else if (Percent > 0 && Percent < 100)
            {
                ViewSpan =
                    double.IsNaN(ActiveCharArea.AxisX.ScaleView.Size) ?
                    ViewRangeSpan :
                    ActiveCharArea.AxisX.ScaleView.Size;

                ViewSpan = ViewSpan / 100 * (100 - Percent);
            }
            else if (Percent < 0 && Percent > -100)
            {
                ViewSpan =
                    double.IsNaN(ActiveCharArea.AxisX.ScaleView.Size) ?
                    ViewRangeSpan :
                    ActiveCharArea.AxisX.ScaleView.Size;

                ViewSpan = ViewSpan / 100 * (100 + Math.Abs(Percent));
            }
            else
            { return; }

            bool ScaleWasChanged = false;

            // The current view's midpoint is kept as the center of the new view.
            double ViewMid = ActiveCharArea.AxisX.ScaleView.ViewMinimum + (ActiveCharArea.AxisX.ScaleView.ViewMaximum - ActiveCharArea.AxisX.ScaleView.ViewMinimum) / 2;


            if (ViewSpan <= 0) return;
            // Zooming out can never show more than the data range.
            if (ViewSpan > ViewRangeSpan) ViewSpan = ViewRangeSpan;
            // Recorded before the size is assigned, because the assignment makes the two values
            // equal.
            if (ActiveCharArea.AxisX.ScaleView.Size != ViewSpan) ScaleWasChanged = true;

            ActiveCharArea.AxisX.ScaleView.Size = ViewSpan;
            var newPosition = ViewMid - ViewSpan / 2;

            // Keeps the view inside the data. For example, with data from 0 to 100, a span of 40
            // and a midpoint of 90, the position starts at 70. Since 70 + 40 exceeds 100, it is
            // moved to 60.
            if (newPosition < Start)
            {
                newPosition = Start;
            }
            else if (newPosition + ViewSpan > End)
            {
                newPosition = End - ViewSpan;
            }


            // The position is set and Change_AccountGraph_YAxisScale is called only when the size
            // or the position actually changed.
            if (ActiveCharArea.AxisX.ScaleView.Position != newPosition || ScaleWasChanged)
            {
                ActiveCharArea.AxisX.ScaleView.Position = newPosition;
                Change_AccountGraph_YAxisScale();
            }
        }

        #endregion

    }
}
