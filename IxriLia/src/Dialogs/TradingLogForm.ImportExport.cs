/*
 * Lets the trading log window page through trade operations, export trades to a
 * semicolon-separated file, and import such a file into the SQLite Trades table. The paging
 * handlers work on the PagedList behind TradeOperationBS, refresh a "current/total" label after
 * each move, and store the chosen page size in settings. Export writes a header line, then one
 * line per trade from dbTradeBS. Import reads that same layout, checks the header and every row,
 * and stops at the first bad row. Valid rows go to ImportBackgroundWorker, which inserts them in
 * one transaction while skipping duplicates, reports progress, and on completion re-enables the
 * filter panel and reloads the tables.
 */
using IxriLia.Dialogs.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StrategyInterface;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm : Form
    {
        /// <summary>
        /// Applies the page size chosen in the combo box. The selected item is parsed as an
        /// integer; text that fails to parse, or "0", leaves limit at 0 and nothing changes.
        /// </summary>
        private void TOPageSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each paging handler acts only when the grid's binding source holds a PagedList of
            // trade operations; otherwise the click does nothing.
            if (this.TradeOperationBS.DataSource is PagedList<TradeOperation>)
            {
                PagedList<TradeOperation> tos = this.TradeOperationBS.DataSource as PagedList<TradeOperation>;
                string selectedItem = (string)(this.TOPageSizeComboBox.SelectedItem);
                Int32.TryParse(selectedItem, out int limit);
                if (limit != 0)
                {
                    tos.PageSize = limit;

                    // The label shows current page over page count, e.g. "2/5", read back from the
                    // list after the new size has been set.
                    this.TOPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}",
                   tos.CurrentPageNumber, tos.TotalPages);
                    // The limit is saved to user settings at once, not when the form closes.
                    Properties.Settings.Default.TradingLogTOLimit = limit;
                    Properties.Settings.Default.Save();
                }
            }
        }
        /// <summary>
        /// Jumps to the first page; page numbers here start at 1, not 0.
        /// </summary>
        private void TOStartPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (this.TradeOperationBS.DataSource is PagedList<TradeOperation>)
            {
                var tos = this.TradeOperationBS.DataSource as PagedList<TradeOperation>;
                tos.CurrentPageNumber = 1;

                this.TOPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}",
                    tos.CurrentPageNumber, tos.TotalPages);
            }

        }

        /// <summary>
        /// Steps back one page; what happens at the first page is left to PreviousPage.
        /// </summary>
        private void TOPreviosPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (this.TradeOperationBS.DataSource is PagedList<TradeOperation>)
            {
                var tos = this.TradeOperationBS.DataSource as PagedList<TradeOperation>;
                tos.PreviousPage();

                this.TOPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}",
                    tos.CurrentPageNumber, tos.TotalPages);
            }
        }

        /// <summary>
        /// Steps forward one page; what happens at the last page is left to NextPage.
        /// </summary>
        private void TONextPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (this.TradeOperationBS.DataSource is PagedList<TradeOperation>)
            {
                var tos = this.TradeOperationBS.DataSource as PagedList<TradeOperation>;
                tos.NextPage();

                this.TOPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}",
                    tos.CurrentPageNumber, tos.TotalPages);
            }
        }

        /// <summary>
        /// Jumps to the last page by setting the current page number to the list's page count.
        /// </summary>
        private void TOEndPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (this.TradeOperationBS.DataSource is PagedList<TradeOperation>)
            {
                var tos = this.TradeOperationBS.DataSource as PagedList<TradeOperation>;
                tos.CurrentPageNumber = tos.TotalPages;

                this.TOPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}",
                    tos.CurrentPageNumber, tos.TotalPages);
            }
        }

        /// <summary>
        /// Writes every trade in the paged list's BaseList to a semicolon-separated UTF-8 file, in
        /// the layout that ImportButton_Click reads back.
        /// </summary>
        private void ExportButton_Click(object sender, EventArgs e)
        {
            // If the binding source does not hold a PagedList of dbTrade, the cast yields null and
            // the click does nothing.
            PagedList<dbTrade> trades = this.dbTradeBS.DataSource as PagedList<dbTrade>;

            if (trades != null)
            {
                if (trades.BaseList.Count == 0)
                {
                    MessageBox.Show(this, "Нет данных для экспорта.", "Ошибка",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }


                // The shared SaveFileDialog's title is changed for this export and restored at the
                // end, whatever the dialog returns.
                string curTitle = this.SaveFileDialog.Title;

                this.SaveFileDialog.Title = "Эспорт таблицы сделок";
                this.SaveFileDialog.FileName = "Trades";
                if (this.SaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = this.SaveFileDialog.FileName;

                    if (filename != "")
                    {
                        try
                        {
                            // The second argument is false, so an existing file is overwritten
                            // rather than appended to.
                            using (StreamWriter sw = new StreamWriter(filename, false,
                                System.Text.Encoding.UTF8))
                            {
                                //Пишем заголовок
                                string Header = "EMULATOR;ACCOUNT;CLIENTCODE;CLASSCODE;SECCODE;DATETIME;NUMBER;ORDER_NUMBER;"
                                + "TYPE;PRICE;QUANTITY;VOLUME;BROKERCOMMISSION;CLEARINGCOMMISSION;EXCHANGECOMMISSION;TRADINGSYSTEMCOMMISSION;USE";
                                // The header names the columns. Import finds each field by its
                                // name, so the order of values written below must match this list.
                                sw.WriteLine(Header);

                                foreach (dbTrade item in trades.BaseList)
                                {
                                    // Fields follow the header order, and every line ends with
                                    // ';', which import trims. Decimal values use the current
                                    // culture's formatting; the date uses the fixed pattern import expects.
                                    string line = string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13};{14};{15};{16};",
                                        item.Emulator ? "Emulator" : "Real",
                                        item.Account,
                                        item.ClientCode,
                                        item.ClassCode,
                                        item.SecCode,
                                        item.DateTime.ToString("dd.MM.yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                                        item.TradeNum,
                                        item.OrderNum,
                                        item.Operation,
                                        item.Price,
                                        item.Quantity,
                                        item.Value,
                                        item.BrokerCommission,
                                        item.ClearingCommission,
                                        item.ExchangeCommission,
                                        item.TechCenterCommission,
                                        item.Use ? "1" : "0");
                                    sw.WriteLine(line);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any I/O or formatting exception ends the export and shows its
                            // message; the dialog title is still restored afterwards.
                            MessageBox.Show(this, ex.Message, "Ошибка",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                this.SaveFileDialog.Title = curTitle;
            }
        }

        /// <summary>
        /// Reads a trade file in the export layout and validates every row in memory first. The
        /// rows go to the background worker only if no row fails validation.
        /// </summary>
        private void ImportButton_Click(object sender, EventArgs e)
        {
            if (this.OpenTradesFileDialog.ShowDialog() == DialogResult.OK)
            {
                string filename = this.OpenTradesFileDialog.FileName;

                // Checks that the chosen path still exists before the file is opened for reading.
                if (!File.Exists(filename))
                {
                    MessageBox.Show(this, "Файл не найден.", "Ошибка",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                try
                {
                    List<dbTrade> trades = new List<dbTrade>();
                    using (StreamReader sr = new StreamReader(filename))
                    {
                        // The first line must be the header. For every later row, column positions
                        // are looked up by name in this header.
                        string Header = sr.ReadLine();
                        //Делаем проверку на длину заголовка (200 должно быть достаточно)
                        if (Header.Length > 200)
                        {
                            MessageBox.Show(this, "Файл поврежден или имеет неправильный формат.", "Ошибка",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        //Проверяем заголовок
                        string[] Columns = Header.TrimEnd(char.Parse(";")).Split(char.Parse(";"));
                        // Only these twelve columns are required. The four commission columns and
                        // USE are optional and take default values when absent.
                        string[] Reqire = new string[] { "EMULATOR", "ACCOUNT", "CLIENTCODE", "CLASSCODE", "SECCODE", "DATETIME", "NUMBER", "ORDER_NUMBER",
                            "TYPE", "PRICE", "QUANTITY", "VOLUME" };
                        // SkipWhile drops the leading names that are found in the header, so
                        // anything left means a required name is missing. Example: a header
                        // without PRICE stops the skipping at PRICE, which leaves PRICE, QUANTITY
                        // and VOLUME; Count is 3 and the file is rejected.
                        if (Reqire.SkipWhile(a => Columns.Contains(a)).Count() > 0)
                        {
                            MessageBox.Show(this, "Файл имеет неправильный формат.", "Ошибка",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        string line = string.Empty;
                        int index = 1;
                        while ((line = sr.ReadLine()) != null)
                        {
                            index++;
                            // A line identical to the header is skipped instead of being parsed as
                            // data.
                            if (Header == line)
                                continue;

                            // The trailing ';' is removed before splitting, as export ends every
                            // line with one, and each value is trimmed. The number of values must
                            // equal the header's, so a row with an extra or missing field stops
                            // the import.
                            string[] values = line.TrimEnd(char.Parse(";")).Split(char.Parse(";")).Select(a => a.Trim()).ToArray();
                            if (values.Length != Columns.Length)
                            {
                                MessageBox.Show(this, string.Format("Число значений {0} в строке {1} не соответствует указанным в заголовке {2}.",
                                    values.Length, index, Columns.Length), "Ошибка",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // Only the exact text "Emulator" marks an emulator trade; any other
                            // value, including "Real", means a real one. Rows whose mode differs
                            // from the filter's current real/emulator state are then skipped
                            // silently and do not count as errors.
                            bool emulator = values[Array.IndexOf(Columns, "EMULATOR")] == "Emulator";

                            //Не совпадают флаги импорта и текущего состояния
                            if (this.TFilter.IsReal == emulator)
                                continue;

                            string account = values[Array.IndexOf(Columns, "ACCOUNT")];
                            string clientCode = values[Array.IndexOf(Columns, "CLIENTCODE")];
                            string classCode = values[Array.IndexOf(Columns, "CLASSCODE")];
                            string seccode = values[Array.IndexOf(Columns, "SECCODE")];
                            DateTime dt = DateTime.MinValue;
                            // The date must match the pattern export writes: day.month.year, then
                            // hour:minutes:seconds, with a one- or two-digit hour; surrounding
                            // white space is allowed.
                            bool datetime = DateTime.TryParseExact(values[Array.IndexOf(Columns, "DATETIME")],
                                    "dd.MM.yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
                                    System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dt);
                            long num = 0;
                            bool number = Int64.TryParse(values[Array.IndexOf(Columns, "NUMBER")], out num);
                            long order_num = 0;
                            bool ordernumber = Int64.TryParse(values[Array.IndexOf(Columns, "ORDER_NUMBER")], out order_num);
                            // type starts as Buy, but the row is valid only if TYPE is BUY or SELL
                            // in any letter case; opertationType records whether it was.
                            StrategyInterface.Operation type = StrategyInterface.Operation.Buy;
                            bool opertationType = true;
                            string s1 = values[Array.IndexOf(Columns, "TYPE")].ToUpper();
                            if (s1 == "BUY") type = StrategyInterface.Operation.Buy;
                            else if (s1 == "SELL") type = StrategyInterface.Operation.Sell;
                            else
                                opertationType = false;

                            decimal price = 0;
                            // Decimals are parsed with the current culture, the same culture
                            // export uses when formatting them.
                            bool priv = decimal.TryParse(values[Array.IndexOf(Columns, "PRICE")], out price);
                            int quantity = 0;
                            bool quan = int.TryParse(values[Array.IndexOf(Columns, "QUANTITY")], out quantity);
                            decimal volume = 0;
                            bool vol = decimal.TryParse(values[Array.IndexOf(Columns, "VOLUME")], out volume);
                            decimal clearingCommission = 0;
                            // Each commission column is optional; when it is absent, or its value
                            // fails to parse, that commission stays 0.
                            if (Columns.Contains("CLEARINGCOMMISSION"))
                                decimal.TryParse(values[Array.IndexOf(Columns, "CLEARINGCOMMISSION")], out clearingCommission);
                            decimal exchangeCommission = 0;
                            if (Columns.Contains("EXCHANGECOMMISSION"))
                                decimal.TryParse(values[Array.IndexOf(Columns, "EXCHANGECOMMISSION")], out exchangeCommission);
                            decimal techCenterCommission = 0;
                            if (Columns.Contains("TRADINGSYSTEMCOMMISSION"))
                                decimal.TryParse(values[Array.IndexOf(Columns, "TRADINGSYSTEMCOMMISSION")], out techCenterCommission);
                            decimal brokerCommission = 0;
                            if (Columns.Contains("BROKERCOMMISSION"))
                                decimal.TryParse(values[Array.IndexOf(Columns, "BROKERCOMMISSION")], out brokerCommission);

                            // USE defaults to true; only a literal "0" in that column turns it
                            // off.
                            bool use = true;
                            if (Columns.Contains("USE") && values[Array.IndexOf(Columns, "USE")] == "0")
                                use = false;

                            // A row is accepted only when the four text fields are non-empty,
                            // every required parse succeeded, and the trade number, price,
                            // quantity and volume are positive. The order number only has to
                            // parse.
                            if (account != string.Empty && clientCode != string.Empty &&
                                classCode != string.Empty && seccode != string.Empty &&
                                datetime && number && num > 0 && ordernumber &&
                                opertationType && priv && price > 0 && quan && quantity > 0 &&
                                vol && volume > 0)
                            {
                                dbTrade t = new dbTrade(num, order_num, 0, account, clientCode, classCode, seccode, price, quantity, dt, type, volume, clearingCommission,
                                    exchangeCommission, techCenterCommission, brokerCommission, 0, use, emulator);
                                trades.Add(t);
                            }
                            else
                            {
                                // The first bad row stops the whole import; rows collected so far
                                // are dropped with the local list and nothing is written.
                                MessageBox.Show(this, string.Format("Ошибка в строке {0}.", index), "Ошибка",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }

                    // An empty list, for example when every row was skipped for its mode, starts
                    // no worker.
                    if (trades.Count > 0)
                    {
                        // The filter panel stays disabled until RunWorkerCompleted enables it
                        // again.
                        this.FilterPanel.Enabled = false;
                        this.ImportBackgroundWorker.RunWorkerAsync(trades);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while reading or parsing is shown to the user, and no import
                    // starts.
                    MessageBox.Show(this, ex.Message, "Ошибка",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread. Inserts the trades passed as the argument into the Trades table
        /// within one SQLite transaction, skipping trades that are already stored.
        /// </summary>
        private void ImportBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;

            int resultCount = 0;
            int progress = 0;
            int count = 0;
            // One connection and one transaction cover all inserts, so an exception before Commit
            // leaves the table unchanged once the transaction is disposed.
            using (System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection(IxriLia.Components.SQLiteDB.db.connectionString))
            {
                try
                {
                    List<dbTrade> data = e.Argument as List<dbTrade>;
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        foreach (dbTrade item in data)
                        {
                            // On cancellation the progress is reset to 0 and the loop stops; rows
                            // inserted before that are still committed below.
                            if (worker.CancellationPending)
                            {
                                worker.ReportProgress(0);
                                break;
                            }

                            count++;

                            // Each key serves as a column name and, with an '@' prefix, as a
                            // parameter name, so the column list and the value list of the INSERT
                            // come from the same set.
                            Dictionary<string, string> values =
                                new Dictionary<string, string>();

                            values.Add("account", item.Account);
                            values.Add("clientcode", item.ClientCode);
                            values.Add("classcode", item.ClassCode);
                            values.Add("seccode", item.SecCode);
                            // Dates are stored in the sortable "s" format, such as
                            // yyyy-MM-ddTHH:mm:ss, which SQLite's date() can read.
                            values.Add("date_time", item.DateTime.ToString("s"));
                            values.Add("number", item.TradeNum.ToString());
                            values.Add("order_number", item.OrderNum.ToString());
                            // Decimals are stored with the invariant culture, so the decimal
                            // separator is always '.' whatever the user's locale.
                            values.Add("price", item.Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            values.Add("type", item.Operation_int.ToString());
                            values.Add("quantity", item.Quantity.ToString());
                            values.Add("volume", item.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            values.Add("clearing_commission", item.ClearingCommission.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            values.Add("exchange_commission", item.ExchangeCommission.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            values.Add("trading_system_commission", item.TechCenterCommission.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            values.Add("broker_comission", item.BrokerCommission.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            values.Add("emulator", item.Emulator_int.ToString());
                            values.Add("use_calculation", item.Use ? "1" : "0");

                            string column = string.Join(",", values.Keys);
                            string values_text = string.Join(",", values.Keys.Select(a => "@" + a));

                            // INSERT ... SELECT with WHERE NOT EXISTS adds the row only when no
                            // trade has the same number, calendar day, account, client code,
                            // security and emulator flag; otherwise no row is affected.
                            string command = @"INSERT INTO Trades ({0}) SELECT {1} WHERE NOT EXISTS 
                                                      (SELECT 1 FROM Trades WHERE number = @check_number AND date(date_time) = date(@check_date) AND account = @check_account 
                                                         AND clientcode = @check_clientcode AND seccode = @check_seccode AND emulator = @check_emulator LIMIT 1);";

                            string sql = string.Format(command, column, values_text);

                            using (System.Data.SQLite.SQLiteCommand c = new System.Data.SQLite.SQLiteCommand(sql, connection))
                            {
                                foreach (KeyValuePair<string, string> pair in values)
                                    c.Parameters.AddWithValue("@" + pair.Key, pair.Value);
                                c.Parameters.AddWithValue("@check_number", item.TradeNum);
                                // Only the date part is passed, and date() is applied on both
                                // sides, so whole days are compared and the time of day is
                                // ignored.
                                c.Parameters.AddWithValue("@check_date", item.DateTime.Date.ToString("s"));
                                c.Parameters.AddWithValue("@check_account", item.Account);
                                c.Parameters.AddWithValue("@check_clientcode", item.ClientCode);
                                c.Parameters.AddWithValue("@check_seccode", item.SecCode);
                                c.Parameters.AddWithValue("@check_emulator", item.Emulator_int);
                                // ExecuteNonQuery returns 1 for an inserted row and 0 for a
                                // skipped duplicate, so resultCount adds up the rows actually
                                // added.
                                resultCount += c.ExecuteNonQuery();
                            }

                            // Integer percent of the rows processed so far, e.g. 3 of 7 gives 300
                            // / 7 = 42.
                            progress = count * 100 / data.Count;
                            worker.ReportProgress(progress);
                        }

                        transaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged, not shown, and the transaction that was never committed
                    // is discarded when it is disposed.
                    IxriLia.Components.Log.LogHelper.ErrorException(ex.Message, ex);
                }
            }

            // Keeps the worker busy for half a second before RunWorkerCompleted runs.
            System.Threading.Thread.Sleep(500);
        }


        /// <summary>
        /// Runs on the UI thread; the values run from 0 to 100, as computed in DoWork.
        /// </summary>
        private void ImportBackgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.ImportProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Restores the UI after the import, whether it finished, was cancelled or failed. It then
        /// refreshes the filters and reloads the tables so newly inserted trades appear.
        /// </summary>
        private void ImportBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.FilterPanel.Enabled = true;
            this.ImportProgressBar.Value = 0;
            this.TFilter.UpdateFilters();
            this.TablesUpdateAsync();
        }

        /// <summary>
        /// Disposes the designer container, then the settings, loading image and column selectors
        /// held by the form. These extra objects are disposed only when disposing is true and the
        /// container is not null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                TLSettings.Dispose();
                LoadingImage.Dispose();
                DGVColumnSelector_HistoryInfo.Dispose();
                DGVColumnSelector_HistoryInfoByDate.Dispose();
                DGVColumnSelector_OpenPositions.Dispose();
                DGVColumnSelector_OpenPositionsTrades.Dispose();
                DGVColumnSelector_SummaryInformationByAccount.Dispose();
                DGVColumnSelector_SummaryInformationBySecurity.Dispose();
                DGVColumnSelector_TOTrades.Dispose();
                DGVColumnSelector_TradeOperations.Dispose();
                DGVColumnSelector_Trades.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
