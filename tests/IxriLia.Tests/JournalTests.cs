/*
 * Tests the trade journal against trades written straight into the program's SQLite database under
 * one test account, and the chart code against minute quotes written through QuotesHistory. Each
 * test writes its rows with AddTrade or AddFramesToDB, opens TradingLogForm or one of its dialogs,
 * reads private binding sources and controls by reflection, and checks the computed trips,
 * positions, commissions, filters, files and chart points. Message boxes and file dialogs are
 * answered by WinForms timers that poll for the window, while Pump keeps this thread's message
 * loop running until a condition holds. The constructor and Dispose both delete the account's
 * Trades and Commission rows, so each test starts from an empty account.
 */
using HistoryProviders;
using IxriLia.Components;
using IxriLia.Components.Charting;
using IxriLia.Dialogs;
using IxriLia.Dialogs.Components;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using static IxriLia.Dialogs.TradingLogForm;

namespace IxriLia.Tests
{
    /// <summary>
    /// The trade journal (TradingLogForm and its dialogs) over IxriLia.db rows the test writes for
    /// its own account "JT-ACC", and the trade chart's quote history and indicators over Quotes.db.
    /// </summary>
    public class JournalTests : IDisposable
    {
        /// <summary>
        /// Every row the tests write carries this account and client, so the cleanup and MyTrades
        /// touch only these rows.
        /// </summary>
        private const string Account = "JT-ACC", Client = "JT-CL";
        /// <summary>
        /// A fixed day; AddTrade and the quote rows place their times as hours and minutes after
        /// its midnight.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2020, 3, 2);

        /// <summary>
        /// xUnit builds a new instance for every test and disposes it afterwards, so this setup and
        /// the cleanup run around each test.
        /// </summary>
        public JournalTests()
        {
            Directory.CreateDirectory(Program.ConfigPath);
            // The culture decides the text of numbers and dates in the export: under ru-RU the
            // price 100.5 is written "100,5" and the time "02.03.2020 10:00:00", as the export
            // test expects.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            // the program reaches SettingsHelper before ConnectorHelper (MainForm's tab manager)
            SettingsHelper.GetSettingsList();
            // Clearing here as well removes rows left behind by a run that stopped before its
            // Dispose.
            Dispose();
        }

        public void Dispose()
        {
            Exec("DELETE FROM Trades WHERE account = @a", ("@a", Account));
            Exec("DELETE FROM Commission WHERE account = @a", ("@a", Account));
        }

        /// <summary>
        /// Runs one parameterised statement on a fresh connection and returns the first column of
        /// the first row as an int, or 0 when the statement yields no row, as DELETE and INSERT do.
        /// </summary>
        private static int Exec(string sql, params (string, object)[] p)
        {
            using (var conn = new SQLiteConnection(SQLiteDB.db.connectionString))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                foreach (var (n, v) in p) cmd.Parameters.AddWithValue(n, v);
                return Convert.ToInt32(cmd.ExecuteScalar() ?? 0);
            }
        }

        /// <summary>
        /// Writes one TQBR trade whose order number equals its trade number, with volume price ×
        /// quantity (100 × 2 = 200) and the time stored as Day plus hour in the sortable "s"
        /// format, e.g. "2020-03-02T10:00:00".
        /// </summary>
        private static void AddTrade(string sec, long number, Operation op, decimal price, int qty, int hour, decimal broker = 0)
        {
            Exec(@"INSERT INTO Trades (account, clientcode, classcode, seccode, date_time, number, order_number, price, type, quantity, volume, broker_comission)
                   VALUES (@a, @c, 'TQBR', @s, @t, @n, @n, @p, @o, @q, @v, @b)",
                ("@a", Account), ("@c", Client), ("@s", sec), ("@t", Day.AddHours(hour).ToString("s")), ("@n", number),
                ("@p", price), ("@o", (int)op), ("@q", qty), ("@v", price * qty), ("@b", broker));
        }

        /// <summary>
        /// Reads trades back through the journal's own filter, with no date bounds and every
        /// account and security, then keeps only the test account's rows.
        /// </summary>
        private static List<dbTrade> MyTrades() => new TradeFilter { IsReal = true, AllAccounts = true, AllSecurities = true, Start = false, End = false }
            .GetTrades().Where(t => t.Account == Account).ToList();

        /// <summary>
        /// Keeps this thread's message loop running every 20 ms until done returns true, and fails
        /// the test after 30 seconds.
        /// </summary>
        internal static void Pump(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.Elapsed < TimeSpan.FromSeconds(30), "timeout");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Reads a private instance field declared on the object's runtime type; a wrong name makes
        /// GetField return null and the call throw.
        /// </summary>
        internal static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Invokes a private event handler as if its event had fired, with a null sender and empty
        /// event args.
        /// </summary>
        private static void Call(object o, string name) =>
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });

        /// <summary>Opens the journal and waits for its tables</summary>
        private static TradingLogForm OpenJournal()
        {
            var form = new TradingLogForm();
            form.Show();
            // While the trade-operation source does not yet hold a PagedList, the loop keeps
            // pumping messages so the form's loading can run.
            Pump(() => Field<BindingSource>(form, "TradeOperationBS").DataSource is PagedList<TradeOperation>);
            return form;
        }

        private static void Refresh(TradingLogForm form)
        {
            // Clearing the source first makes the wait below see the new list; with the old one
            // still set it would return at once.
            Field<BindingSource>(form, "TradeOperationBS").DataSource = null;
            Call(form, "UpadateButton_Click");
            Pump(() => Field<BindingSource>(form, "TradeOperationBS").DataSource is PagedList<TradeOperation>);
        }

        /// <summary>Answers the next message box with the given result and returns its text (Mono's message box form)</summary>
        private static Func<string> Answer(Form owner, DialogResult result)
        {
            // Stays null until the timer finds the box, so the returned function signals both that
            // the box appeared and what it said.
            string text = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The box is recognised by its type name and by not being the owner; the first
                // such open form is taken.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != owner && f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                // Disposing the timer on the first hit answers one box only; any later box stays
                // open.
                timer.Dispose();
                text = Field<string>(box, "msgbox_text");
                // Setting DialogResult on a modal form closes it and makes its ShowDialog return
                // this result.
                box.DialogResult = result;
            };
            timer.Start();
            return () => text;
        }

        /// <summary>
        /// Reads private fields declared on the FileDialog base class, which SaveFileDialog and
        /// OpenFileDialog inherit.
        /// </summary>
        private static T FileDialogField<T>(FileDialog dialog, string name) => (T)typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);

        /// <summary>Fills in and accepts the next showing of a file dialog (Mono's dialog form)</summary>
        private static void AnswerFileDialog(FileDialog dialog, string path)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog's private form is null or hidden until the dialog is shown, so the
                // tick waits for it.
                var form = FileDialogField<Form>(dialog, "form");
                if (form == null || !form.Visible) return;
                timer.Dispose();
                // Typing the path into the file-name box and clicking the open/save button accept
                // the dialog as a user would.
                FileDialogField<ComboBox>(dialog, "fileNameComboBox").Text = path;
                FileDialogField<Button>(dialog, "openSaveButton").PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// Posts to the form's own thread. Mono's WindowsFormsSynchronizationContext posts to one
        /// control of the whole process, made on the first UI thread (MainWindowFixture's when
        /// MainWindowTests ran first), so a BackgroundWorker started here would finish there.
        /// </summary>
        private class FormContext : SynchronizationContext
        {
            private readonly Control form;
            public FormContext(Control form) { this.form = form; }
            /// <summary>
            /// Only Post is redirected; Send keeps the base behaviour of running the callback on
            /// the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => form.BeginInvoke(d, state);
        }

        [Fact]
        public void JournalShowsTheRoundTripAndTheOpenPosition()
        {
            // Buy 2 at 100 and sell 2 at 110 make one closed long trip; the later buy of 1 at 105
            // stays open.
            AddTrade("JTSEC1", 1, Operation.Buy, 100m, 2, 10, 1m);
            AddTrade("JTSEC1", 2, Operation.Sell, 110m, 2, 11, 1m);
            AddTrade("JTSEC1", 3, Operation.Buy, 105m, 1, 12, 0.5m);

            var form = OpenJournal();
            try
            {
                var trip = Field<BindingSource>(form, "TradeOperationBS").DataSource as PagedList<TradeOperation>;
                var op = Assert.Single(trip.BaseList, a => a.ACCOUNT == Account);
                Assert.True(op.IS_LONG);
                Assert.Equal(2, op.QUANTITY);
                // Yield (110 − 100) × 2 = 20; the profit subtracts the two trades' commissions of
                // 1 each, 20 − 2 = 18.
                Assert.Equal(20m, op.YIELD);
                Assert.Equal(18m, op.PROFIT);
                // The trip closes at the time of its sell.
                Assert.Equal(Day.AddHours(11), op.CLOSE_DATETIME);

                // the trips' own trades appear under the selected trip
                Field<BindingSource>(form, "TradeOperationBS").Position = trip.IndexOf(op);
                // Moving the trip source's position fills the trades source with that trip's
                // trades, numbers 1 and 2, and not the open buy 3.
                Assert.Equal(new long[] { 1, 2 }, ((IEnumerable<dbTrade>)Field<BindingSource>(form, "TOTradesBS").DataSource).Select(t => t.TradeNum).OrderBy(n => n));

                var open = Assert.Single((IEnumerable<OpenPositions>)Field<BindingSource>(form, "OpenPositionsBS").DataSource, a => a.Account == Account);
                // The remaining position is the single unit of trade 3 at its price of 105.
                Assert.Equal(1, open.Quantity);
                Assert.True(open.IsLong);
                Assert.Equal(105m, open.OpenPrice);
            }
            finally { form.Close(); form.Dispose(); }
        }

        [Fact]
        public void OpenPositionStartsAtItsOwnTradeWhenAnEarlierFillSharesItsSecond()
        {
            // short, flat, then long again, all within one second
            AddTrade("JTSEC2", 4, Operation.Sell, 100m, 1, 13);
            // Trade 4 opens a short and trade 5 closes it, so trade 6 alone opens the long.
            AddTrade("JTSEC2", 5, Operation.Buy, 101m, 1, 13);
            AddTrade("JTSEC2", 6, Operation.Buy, 102m, 1, 13);

            var form = OpenJournal();
            try
            {
                var open = Assert.Single((IEnumerable<OpenPositions>)Field<BindingSource>(form, "OpenPositionsBS").DataSource, a => a.Account == Account);
                Assert.True(open.IsLong);
                // 102 is trade 6's price; 101 would mean the position began at trade 5, which
                // shares the same second.
                Assert.Equal(102m, open.OpenPrice);
            }
            finally { form.Close(); form.Dispose(); }
        }

        [Fact]
        public void JournalShowsOnlyTheSelectedTabPage()
        {
            var form = OpenJournal();
            try
            {
                var tabs = Field<TabControl>(form, "TradingLogTabControl");
                // After opening, exactly one page reports Visible; its text is compared as the
                // form sets it.
                Assert.Equal(new[] { "Сделки" }, tabs.TabPages.Cast<TabPage>().Where(p => p.Visible).Select(p => p.Text).ToArray());
            }
            finally { form.Close(); form.Dispose(); }
        }

        [Fact]
        public void CommissionTableReplacesTheTradesCommission()
        {
            // The same round trip as the first test: a gross yield of 20 with a commission of 1 on
            // each trade.
            AddTrade("JTSEC1", 1, Operation.Buy, 100m, 2, 10, 1m);
            AddTrade("JTSEC1", 2, Operation.Sell, 110m, 2, 11, 1m);

            var form = OpenJournal();
            try
            {
                // a default row per account, client and security, with replacement off
                var row = Assert.Single((IEnumerable<dbСommissions>)Field<BindingSource>(form, "dbСommissionsBS").DataSource, c => c.Account == Account);
                Assert.Equal("TQBR", row.ClassCode);
                // Replacement is off by default, so the trades' own commission is used until
                // TS_Use is set.
                Assert.False(row.TS_Use);

                // Fixed amounts rather than percentages; turning TS_Use on makes this row replace
                // the trades' commission.
                row.IsPercent = false;
                row.Brocker_Open = 5m;
                row.Brocker_Close = 5m;
                row.TS_Use = true;
                // The edited row is the object bound in the form's commissions source, and its
                // values take effect on the reload.
                Refresh(form);

                var op = Assert.Single((Field<BindingSource>(form, "TradeOperationBS").DataSource as PagedList<TradeOperation>).BaseList, a => a.ACCOUNT == Account);
                // 20 matches 5 at open and 5 at close for each of the 2 units; it cancels the
                // yield of 20 and leaves a profit of 0.
                Assert.Equal(20m, op.BROKER_COMMISSION);
                Assert.Equal(0m, op.PROFIT);
            }
            finally { form.Close(); form.Dispose(); }
        }

        [Fact]
        public void FilterBySecurityAndDate()
        {
            AddTrade("JTSEC1", 1, Operation.Buy, 100m, 1, 11);
            AddTrade("JTSEC2", 2, Operation.Buy, 50m, 1, 10);
            AddTrade("JTSEC2", 3, Operation.Sell, 51m, 1, 11);
            AddTrade("JTSEC2", 4, Operation.Buy, 52m, 1, 12);

            // The window 10:30 to 11:30 admits only the trades made at 11:00, trade 1 of JTSEC1
            // and trade 3 of JTSEC2.
            var filter = new TradeFilter { IsReal = true, AllAccounts = true, AllSecurities = false, Start = true, End = true,
                StartDT = Day.AddHours(10.5), EndDT = Day.AddHours(11.5) };
            // Every row of the filter's security list is switched by code, so JTSEC1 is hidden and
            // only JTSEC2's trade 3 remains.
            foreach (var row in filter.SecFilter)
                row.Show = row.SecCode == "JTSEC2";

            var trade = Assert.Single(filter.GetTrades());
            Assert.Equal(3, trade.TradeNum);
            Assert.Equal(Operation.Sell, trade.Operation);
            Assert.Equal(51m, trade.Price);
            Assert.Equal(Day.AddHours(11), trade.DateTime);
        }

        [Fact]
        public void TradeIsAddedEditedAndDeletedAndADuplicateNumberIsRefused()
        {
            // Every call builds a buy of 3 JTSEC1 at 10:00 with trade number 77, so two calls
            // clash on the number; value is price × 3.
            dbTrade New(decimal price) => new dbTrade(77, 7, 0, Account, Client, "TQBR", "JTSEC1", price, 3, Day.AddHours(10), Operation.Buy,
                price * 3, 0, 0, 0, 0, 0, true, false);

            // Shows the dialog, clicks its save button and pumps once so the handler's work is
            // done before the assertions.
            void Save(TradingLogAddTrade box)
            {
                box.Show();
                ((Button)box.Controls.Find("SaveButton", true).Single()).PerformClick();
                Application.DoEvents();
            }

            using (var box = new TradingLogAddTrade(New(100m), false))
                Save(box);
            var added = Assert.Single(MyTrades());
            Assert.Equal(77, added.TradeNum);
            // Value 100 × 3 = 300.
            Assert.Equal(300m, added.Value);

            using (var box = new TradingLogAddTrade(New(101m), false))
            {
                // The second save reuses number 77, so a message box is expected; its text is
                // captured and the box answered OK.
                var message = Answer(box, DialogResult.OK);
                Save(box);
                Pump(() => message() != null);
                Assert.Equal("База данных уже содержит сделку с указанным номером.", message());
            }
            // The refused save leaves the single stored trade in place.
            Assert.Single(MyTrades());

            added.Price = 102m;
            // Passing true with the stored trade makes the save update it: one row remains, now
            // with price 102.
            using (var box = new TradingLogAddTrade(added, true))
                Save(box);
            Assert.Equal(102m, Assert.Single(MyTrades()).Price);

            var form = OpenJournal();
            try
            {
                // The delete handler gets the ids to remove from the menu item's Tag, here the one
                // added trade.
                Field<ToolStripMenuItem>(form, "DeleteTradeToolStripMenuItem").Tag = new[] { added.Id };
                // The confirmation box is answered OK.
                Answer(form, DialogResult.OK);
                Call(form, "DeleteTradeToolStripMenuItem_Click");
                Assert.Empty(MyTrades());
            }
            finally { form.Close(); form.Dispose(); }
        }

        [Fact]
        public void ExportedTradesAreImportedBackOnce()
        {
            // Price 100.5 × 2 gives the volume 201 seen in the export line, with a commission of 1
            // on the buy only.
            AddTrade("JTSEC1", 1, Operation.Buy, 100.5m, 2, 10, 1m);
            AddTrade("JTSEC1", 2, Operation.Sell, 110m, 2, 11);
            // A unique temp file keeps runs apart; it is deleted in finally.
            string file = Path.Combine(Path.GetTempPath(), "jt-" + Guid.NewGuid().ToString("N") + ".csv");

            var form = OpenJournal();
            try
            {
                AnswerFileDialog(Field<SaveFileDialog>(form, "SaveFileDialog"), file);
                Call(form, "ExportButton_Click");
                var lines = File.ReadAllLines(file);
                Assert.StartsWith("EMULATOR;ACCOUNT;CLIENTCODE;CLASSCODE;SECCODE;DATETIME;", lines[0]);
                // The expected line lists mode, account, client, class, security, time, trade and
                // order number, side, price, quantity, volume and commission, formatted under
                // ru-RU.
                Assert.Contains(lines, l => l.StartsWith("Real;JT-ACC;JT-CL;TQBR;JTSEC1;02.03.2020 10:00:00;1;1;Buy;100,5;2;201;1;"));

                // Deletes the test rows so the import has to recreate them from the file.
                Dispose();
                // The same file is imported twice to check that the second run adds nothing.
                for (int i = 0; i < 2; i++)
                {
                    AnswerFileDialog(Field<OpenFileDialog>(form, "OpenTradesFileDialog"), file);
                    // Set again before each import so the BackgroundWorker's completion comes back
                    // to this form's thread.
                    SynchronizationContext.SetSynchronizationContext(new FormContext(form));
                    Call(form, "ImportButton_Click");
                    // Waits until FilterPanel reports Enabled, the point at which the test treats
                    // the import as finished.
                    Pump(() => Field<Panel>(form, "FilterPanel").Enabled);
                }

                var trades = MyTrades();
                // Two trades, not four: the second import added none.
                Assert.Equal(2, trades.Count);
                var buy = trades[0];
                // Every field of the buy survives the round trip, the decimal price and the
                // commission included.
                Assert.Equal((1L, Operation.Buy, 100.5m, 2, 201m, 1m, Day.AddHours(10)),
                    (buy.TradeNum, buy.Operation, buy.Price, buy.Quantity, buy.Value, buy.BrokerCommission, buy.DateTime));
            }
            finally { form.Close(); form.Dispose(); File.Delete(file); }
        }

        [Fact]
        public void MovingAverageIsDrawnOverQuoteHistory()
        {
            // Each close c becomes a minute row with open c − 1, high c + 1, low c − 2 and volume
            // 100.
            decimal[] closes = { 10, 11, 12, 13, 14, 15, 16, 17, 18, 19 };
            // ten minutes from 10:00 give two M5 bars, closing at 14 and 19
            QuotesHistory.AddFramesToDB(closes.Select((c, i) => (IHistoryRow)new HistoryRow("JTQ", 1, Day.AddHours(10).AddMinutes(i), c - 1, c + 1, c - 2, c, 100)).ToList(), "JTQ");

            // Asks for M5 frames built from the minute rows of the whole day.
            var m5 = QuotesHistory.GetFramesFromDB("JTQ", Day, Day.AddDays(1), TimeFrame.M5, 1000);
            Assert.Equal(new[] { Day.AddHours(10), Day.AddHours(10).AddMinutes(5) }, m5.Select(f => f.OPEN_TIME));
            // First bar 10:00 to 10:04: open 10 − 1 = 9, high 14 + 1 = 15, low 10 − 2 = 8, close
            // 14, volume 5 × 100 = 500.
            Assert.Equal((9m, 15m, 8m, 14m, 500m), (m5[0].OPEN, m5[0].HIGH, m5[0].LOW, m5[0].CLOSE, m5[0].VOLUME));

            var chart = new Chart();
            chart.ChartAreas.Add(new ChartArea { Name = "ChartArea1" });
            // Four Y values per candle, added below in the order high, low, open, close.
            var price = new Series("Price") { ChartArea = "ChartArea1", YValuesPerPoint = 4, ChartType = SeriesChartType.Candlestick };
            chart.Series.Add(price);
            foreach (var f in QuotesHistory.GetFramesFromDB("JTQ", Day, Day.AddDays(1), TimeFrame.M1, 1000))
                price.Points.AddXY(f.OPEN_TIME, new object[] { f.HIGH, f.LOW, f.OPEN, f.CLOSE });

            // The indicator supplies its own output series and the financial formulas that fill
            // them from the price series.
            IChartIndicator ma = new MovingAverage_Indicator { Period = 3 };
            foreach (var s in ma.GetSeries())
                chart.Series.Add(s);
            // With IsStartFromFirst the output keeps one point per input point and leaves the
            // first ones empty, which is why the count is 10 and not 8.
            chart.DataManipulator.IsStartFromFirst = true;
            foreach (var f in ma.GetFormulas())
                chart.DataManipulator.FinancialFormula(f.Formula, f.Parameters, f.InputSeries, f.OutputSeries);

            // The output series is found by the name pattern IND_<id>_MA.
            var points = chart.Series[string.Format("IND_{0}_MA", ma.id)].Points;
            Assert.Equal(10, points.Count);
            Assert.True(points[1].IsEmpty);
            // Period 3 over the minute closes: (10 + 11 + 12) / 3 = 11 at the third point, up to
            // (17 + 18 + 19) / 3 = 18 at the last.
            Assert.Equal(new[] { 11d, 12, 13, 14, 15, 16, 17, 18 }, points.Skip(2).Select(p => p.YValues[0]));
        }

        [Fact]
        public void LevelsChangedInACancelledIndicatorDialogLeaveTheChartsStripLine()
        {
            var stochastic = new Stochastic_Indicator();
            // Only the dialog's Indicator is changed, and the dialog is disposed without being
            // accepted.
            using (var dialog = new ChartIndicatorConfig(stochastic, false))
                ((Stochastic_Indicator)dialog.Indicator).stripLine_UP = 90;

            // The indicator passed in keeps its strip-line levels of "80;20" despite the change to
            // 90 in the dialog.
            Assert.Equal("80;20", stochastic.AreaParams["StripLine"]);
        }

        [Fact]
        public void TradesAreMarkedOnTheChartAtTheirBars()
        {
            // two hours of minute bars from 10:00 give M5 bars; the buy falls in the 10:00 bar, the sell in the 11:00 bar
            QuotesHistory.AddFramesToDB(Enumerable.Range(0, 120).Select(i => (IHistoryRow)new HistoryRow("JTCH", 1, Day.AddHours(10).AddMinutes(i), 101, 104, 96, 102, 10)).ToList(), "JTCH");
            // Every minute bar has open 101, high 104, low 96 and close 102.
            AddTrade("JTCH", 1, Operation.Buy, 100m, 2, 10);
            AddTrade("JTCH", 2, Operation.Sell, 103m, 2, 11);

            // the journal opens with this instrument selected in its chart's toolbar, in M5 bars up to the day after its last trade
            var settings = TradingLogSettings.LoadConfig();
            // Written to the config before the form exists, so the journal finds them when it
            // opens.
            settings.SecCode = "JTCH";
            settings.TimeframeValue = (int)TimeFrame.M5;
            settings.EndIntervalType = 1;
            TradingLogSettings.SaveConfig(settings);

            var form = OpenJournal();
            try
            {
                var chart = Field<Chart>(form, "chart1");
                // The price series fills after the journal's tables, so a second wait is needed.
                Pump(() => chart.Series["Price"].Points.Count > 0);
                // each mark: bar's open time, then its Y values (a trade's price and a quarter of the bar's high - low below it)
                IEnumerable<double[]> Marks(string series) => chart.Series[series].Points.Where(p => !p.IsEmpty && p.YValues[0] != 0)
                    .Select(p => new[] { p.XValue }.Concat(p.YValues).ToArray());
                double At(int hour) => Day.AddHours(hour).ToOADate();

                // The buy mark: price 100, then 100 − (104 − 96) / 4 = 98, on the 10:00 bar.
                Assert.Equal(new[] { new[] { At(10), 100, 98 } }, Marks("Buy_1"));
                // The sell at 103 is marked with 103 − 2 = 101 on the 11:00 bar.
                Assert.Equal(new[] { new[] { At(11), 103, 101 } }, Marks("Sell_1"));
                // The long position of 2 appears at both trades' bars.
                Assert.Equal(new[] { new[] { At(10), 2d }, new[] { At(11), 2d } }, Marks("Position_long"));
            }
            finally { form.Close(); form.Dispose(); }
        }
    }
}
