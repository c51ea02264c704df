using CysaNix;
using CysaNix.Config;
using IxriLia.Dialogs;
using IxriLia.Strategy;
using IxriLia.StrategyTester;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static IxriLia.Tests.JournalTests;

namespace IxriLia.Tests
{
    /// <summary>
    /// Strategy tester (J28-J29): history from a CSV file, the backtest through Tester and
    /// TestEmulator, the statement, and the history export. It shares the constructor strategies'
    /// config file with ModulesTests, so it runs in their collection.
    /// </summary>
    [Collection("QUIK stand-in")]
    public class TesterTests : IClassFixture<ModulesFixture>
    {
        private static int lastId = 9400;

        static TesterTests()
        {
            Directory.CreateDirectory(Program.ConfigPath);
            // The program reaches SettingsHelper before ConnectorHelper (MainForm's tab manager)
            SettingsHelper.GetSettingsList();
        }

        /// <summary>
        /// A constructor strategy on an instrument the terminal does not know: it opens a long
        /// from 10:00 to 11:00 and closes it from 12:00 on, reading its bars from chart TSTX_M5.
        /// </summary>
        private static Settings_item ConstructorItem(string secCode = "TSTX", string chart = "TSTX_M5")
        {
            var config = new CustomStrategyConfig { Id = 78, Name = "Тестер" };
            config.OpenLong.Add(new ConditionID(config, ConditionType.datetime, 0, 0, 0, new TimeParams(new TimeSpan(10, 0, 0), new TimeSpan(11, 0, 0), false, new int[0])));
            config.CloseLong.Add(new ConditionID(config, ConditionType.datetime, 0, 0, 0, new TimeParams(new TimeSpan(12, 0, 0), new TimeSpan(23, 59, 59), false, new int[0])));
            CustomStrategyHelper.Save(CustomStrategyHelper.GetConfigList().Where(a => a.Id != 78).Concat(new[] { config }).ToList());

            var S = new Settings_item { id = Interlocked.Increment(ref lastId), SecCode = secCode, ClassCode = "TQBR", Real_Account = "L01-00000F00", ClientCode = "10001", StrategyName = "Конструктор", CustomStrategyConfigId = 78, SkipFirstDeal = false };
            S.InitializeData();
            S.StrategyConfig.Tables["controls"].Rows[0]["Price_0"] = chart;
            return S;
        }

        /// <summary>Five-minute bars from 10:00, each 0.5 above the previous one.</summary>
        private static string WriteHistory(int bars)
        {
            string path = Path.Combine(Path.GetTempPath(), $"tester_{Guid.NewGuid():N}.csv");
            var day = new DateTime(2024, 1, 15, 10, 0, 0);
            File.WriteAllLines(path, new[] { "<TICKER>;<PER>;<DATE>;<TIME>;<OPEN>;<HIGH>;<LOW>;<CLOSE>;<VOL>" }.Concat(Enumerable.Range(0, bars).Select(i =>
            {
                decimal open = 100m + i * 0.5m;
                return string.Format(CultureInfo.InvariantCulture, "TSTX;5;{0:yyyyMMdd};{0:HHmmss};{1};{2};{3};{4};{5}", day.AddMinutes(5 * i), open, open + 0.75m, open - 0.25m, open + 0.5m, 1000 + i);
            })));
            return path;
        }

        /// <summary>From the file, or from the terminal when the path is empty (as TesterForm passes it).</summary>
        private static TesterData Load(Settings_item S, string path)
        {
            TesterData data = null;
            var done = new ManualResetEventSlim();
            // The stand-in's bars end at the current minute, whatever the hour: keep them all
            var config = new TesterDataConfig { Settings = S, LoadHistoryFrom = path == string.Empty ? 0 : 1, HistoryFilePath = path, SkipPreAuctionTrading = path != string.Empty };
            TesterData.LoadDataAsync(config, d => { data = d; done.Set(); }, CancellationToken.None, null, path);
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            return data;
        }

        private static void Invoke(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        private static TesterStatement Run(TesterData data, TesterConfig config, StatementType type)
        {
            TesterStatement statement = null;
            var done = new ManualResetEventSlim();
            new Tester(data, config, type).Start((s, e) => { statement = e.Statement; ((Tester)s).Dispose(); done.Set(); }, CancellationToken.None, null);
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)));
            return statement;
        }

        [Fact]
        public void BacktestOfConstructorStrategyOverCsvHistoryGivesTradesAndCapital()
        {
            string path = WriteHistory(60);
            TesterData data = Load(ConstructorItem(), path);
            Assert.Empty(data.Errors);
            Assert.Equal(60, data.Candles.Length);
            Assert.Equal(5, data.TimeFrame);

            var config = new TesterConfig { StartUpCapital = 100000m, MICEX_LotSize = 10, StepPrice = data.StepPrice };
            TesterStatement statement = Run(data, config, StatementType.LongAndShort);

            // One long opened in the morning window and closed after noon
            ITrade[] trades = statement.Trades.BaseList.ToArray();
            Assert.Equal(new[] { Operation.Buy, Operation.Sell }, trades.Select(t => t.Operation).ToArray());
            Assert.InRange(trades[0].DateTime.TimeOfDay, new TimeSpan(10, 0, 0), new TimeSpan(11, 5, 0));
            Assert.True(trades[1].DateTime.TimeOfDay >= new TimeSpan(12, 0, 0));
            FullTrade full = Assert.Single(statement.FTrades.BaseList);
            Assert.Equal((trades[1].Price - trades[0].Price) * trades[0].Quantity * 10, full.YIELD);

            // Capital per bar; once flat it is the start capital plus the trade's result
            Assert.Equal(60, statement.Capital.Length);
            Assert.Equal(100000m + full.YIELD, statement.Capital.Last().Balance);
            Assert.Equal(full.YIELD.ToString("N2"), statement.GetStatistic()[1]);

            // Buy and hold: one purchase kept to the end and valued at the last close
            TesterStatement hold = Run(data, (TesterConfig)config.Clone(), StatementType.BuyAndHold);
            ITrade buy = Assert.Single(hold.Trades.BaseList);
            Assert.Equal(Operation.Buy, buy.Operation);
            Assert.Equal(100000m + (data.Candles.Last().Close - buy.Price) * buy.Quantity * 10, hold.Capital.Last().Balance);
        }

        [Fact]
        public void HistoryFromTerminalGivesThePriceChartBarsAndRunsABacktest()
        {
            TesterData data = Load(ConstructorItem("SBER", "SBER_M1"), string.Empty);

            Assert.Empty(data.Errors);
            Assert.NotEmpty(data.Candles);
            Assert.All(data.Candles, c => Assert.True(c.Low > 0 && c.Low <= Math.Min(c.Open, c.Close) && c.High >= Math.Max(c.Open, c.Close)));
            Assert.True(data.Candles.Zip(data.Candles.Skip(1), (a, b) => a.DateTime < b.DateTime).All(x => x));
            Assert.Equal(1, data.TimeFrame);
            // The price step is the terminal's, not one derived from the bars
            Assert.Equal(0.01m, data.StepPrice);

            TesterStatement statement = Run(data, new TesterConfig { StartUpCapital = 100000m, MICEX_LotSize = 10, StepPrice = data.StepPrice }, StatementType.LongAndShort);
            Assert.Equal(data.Candles.Length, statement.Capital.Length);
        }

        [Fact]
        public void HistoryOfConstructorStrategyWithCustomIndicatorLoadsAndRunsABacktest()
        {
            // A two-line SMA made in the constructor (the terminal's chart SBER_SMA): long while line 1 is above line 2
            var config = new CustomStrategyConfig { Id = 79, Name = "Свой индикатор" };
            config.Indicators.Add(new CustomIndicatorConfig(1, "SMA", "SMA", true, new[] { "SMA 5", "SMA 10" }));
            config.OpenLong.Add(new ConditionID(config, ConditionType.cross, 1, 0, 0, new CrossParams(IndicatorType.CustomIndicator, 1, 0, 0, 0, IndicatorModifier.None, 0, IndicatorType.CustomIndicator, 1, 0, 1, 0, IndicatorModifier.None, 0)));
            config.CloseLong.Add(new ConditionID(config, ConditionType.cross, 1, 0, 0, new CrossParams(IndicatorType.CustomIndicator, 1, 0, 1, 0, IndicatorModifier.None, 0, IndicatorType.CustomIndicator, 1, 0, 0, 0, IndicatorModifier.None, 0)));
            CustomStrategyHelper.Save(CustomStrategyHelper.GetConfigList().Where(a => a.Id != 79).Concat(new[] { config }).ToList());
            var S = new Settings_item { id = Interlocked.Increment(ref lastId), SecCode = "SBER", ClassCode = "TQBR", Real_Account = "L01-00000F00", ClientCode = "10001", StrategyName = "Конструктор", CustomStrategyConfigId = 79, SkipFirstDeal = false };
            S.InitializeData();
            S.StrategyConfig.Tables["controls"].Rows[0]["Price_0"] = "SBER_M1";
            S.StrategyConfig.Tables["controls"].Rows[0]["CustomIndicator1_0"] = "SBER_SMA";

            TesterData data = Load(S, string.Empty);

            Assert.Empty(data.Errors);
            IndicatorData sma = Assert.Single(data.Indicators, i => i.Itype == IndicatorType.CustomIndicator);
            Assert.Equal("SMA", sma.IndicatorName);
            Assert.Equal(data.Candles.Length, sma.Values.Length);
            TesterStatement statement = Run(data, new TesterConfig { StartUpCapital = 100000m, MICEX_LotSize = 10, StepPrice = data.StepPrice }, StatementType.LongAndShort);
            // The long opens once line 1 rises above line 2
            ITrade buy = statement.Trades.BaseList.First();
            Assert.Equal(Operation.Buy, buy.Operation);
            Assert.Contains(sma.Values, v => v.DateTime <= buy.DateTime && v.Values[0].Value > v.Values[1].Value);
        }

        [Fact]
        public void ReportTabShowsTheCalculatedStatement()
        {
            // Into the second day, whose long opens at 10:00 and closes at 12:00
            TesterData data = Load(ConstructorItem(), WriteHistory(320));
            var form = new TesterForm(0);
            form.Show();
            try
            {
                // The loader's callback hands the history to the form and "Рассчитать" is pressed, as the user does it
                System.Threading.Tasks.Task.Run(() => Invoke(form, "DataLoadCompleted", data));
                Pump(() => Field<TesterData>(form, "Data") != null);
                Invoke(form, "StartButton_Click", null, EventArgs.Empty);
                var statements = Field<List<TesterStatement>>(form, "Statements");
                Pump(() => Field<CancellationTokenSource>(form, "CalculationCancellation") == null && statements.Count == 4);

                // The row "Прибыль в руб." shows the long-and-short result: the sum of its full trades
                decimal net = statements.Single(a => a.StType == StatementType.LongAndShort).FTrades.BaseList.Sum(t => t.YIELD);
                var report = (IList<ReportRow>)Field<BindingSource>(form, "ReportRowBS").List;
                DataGridViewRow row = Field<DataGridView>(form, "StatementDataGridView").Rows[report.IndexOf(report.Single(r => r.Name == "Прибыль в руб."))];
                Assert.Equal("Прибыль в руб.", row.Cells["Name"].FormattedValue);
                Assert.Equal(net.ToString("N2"), row.Cells["LongAndShort"].FormattedValue);

                // Shown from 11:00 of the second day, the chart starts inside that day's long
                Field<StatementFilter>(form, "filter").BeginDate = new DateTime(2024, 1, 16, 11, 0, 0);
                var chart = Field<System.Windows.Forms.DataVisualization.Charting.Chart>(form, "chart1");
                Pump(() => chart.Series["Price"].Points[0].XValue == new DateTime(2024, 1, 16, 11, 0, 0).ToOADate());
                Assert.True(chart.Series["Position_long"].Points[0].YValues[0] > 0);
                Assert.All(chart.Series["Position_short"].Points, p => Assert.Equal(0, p.YValues[0]));
            }
            finally { form.Close(); form.Dispose(); }
        }

        [Fact]
        public void HistoryLoadedInTheTesterWindowShowsTheTerminalsLotSize()
        {
            // The window lists the program's instruments that have a strategy
            Settings_item S = ConstructorItem("SBER", "SBER_M1");
            var list = (List<Settings_item>)typeof(SettingsHelper).GetField("Settings_list", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            list.Add(S);
            var form = new TesterForm(S.id);
            try
            {
                form.Show();
                // The stand-in's bars end at the current minute, whatever the hour: keep them all
                Field<CheckBox>(form, "SkipPreAuctionTradingCB").Checked = false;
                Field<Button>(form, "GetHistoryButton").PerformClick();
                Pump(() => Field<GroupBox>(form, "TesterSettingsGroupBox").Enabled);

                Assert.Equal(10, Field<NumericUpDown>(form, "MICEX_LotSize_NUD").Value);
            }
            finally
            {
                form.Dispose();
                list.Remove(S);
            }
        }

        [Fact]
        public void MarketGroupFollowsTheChosenInstrument()
        {
            // The window opens on a futures row; the user chooses SBER and gets its history
            Settings_item F = ConstructorItem("SiH7");
            F.ClassCode = "SPBFUT";
            Settings_item S = ConstructorItem("SBER", "SBER_M1");
            var list = (List<Settings_item>)typeof(SettingsHelper).GetField("Settings_list", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            list.AddRange(new[] { F, S });
            var form = new TesterForm(F.id);
            try
            {
                form.Show();
                var combo = Field<ComboBox>(form, "SecurityListComboBox");
                combo.SelectedIndex = combo.Items.IndexOf(S);
                // The stand-in's bars end at the current minute, whatever the hour: keep them all
                Field<CheckBox>(form, "SkipPreAuctionTradingCB").Checked = false;
                Field<Button>(form, "GetHistoryButton").PerformClick();
                Pump(() => Field<GroupBox>(form, "TesterSettingsGroupBox").Enabled);

                Assert.True(Field<GroupBox>(form, "MICEXGroupBox").Enabled);
                Assert.False(Field<GroupBox>(form, "FORTSGroupBox").Enabled);
            }
            finally
            {
                form.Dispose();
                list.Remove(F);
                list.Remove(S);
            }
        }

        [Fact]
        public void ExportedHistoryLoadsBackTheSameBars()
        {
            Settings_item S = ConstructorItem();
            TesterData data = Load(S, WriteHistory(30));
            string exported = Path.Combine(Path.GetTempPath(), $"tester_{Guid.NewGuid():N}.csv");

            TesterDataExport.Export(data, exported);
            TesterData loaded = Load(S, exported);

            Assert.Empty(loaded.Errors);
            Assert.Equal(data.Candles.Select(c => (c.DateTime, c.Open, c.High, c.Low, c.Close, c.Volume)), loaded.Candles.Select(c => (c.DateTime, c.Open, c.High, c.Low, c.Close, c.Volume)));
        }

        [Fact]
        public void TesterShowsOnlyTheSelectedTabPage()
        {
            var form = new TesterForm(0);
            // Lets this thread finish closing the forms earlier tests closed on it, so that Mono does not
            // send the new form's focus change to one of their disposed tab controls.
            Application.DoEvents();
            form.Show();
            try
            {
                var tabs = (TabControl)typeof(TesterForm).GetField("TesterTabControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(new[] { "Настройки" }, tabs.TabPages.Cast<TabPage>().Where(p => p.Visible).Select(p => p.Text).ToArray());
            }
            finally { form.Close(); form.Dispose(); }
        }

        [Fact]
        public void StrategyWithoutPriceChartCannotBeTested()
        {
            var S = new Settings_item { id = Interlocked.Increment(ref lastId), SecCode = "TSTX", ClassCode = "TQBR", Real_Account = "L01-00000F00", ClientCode = "10001", StrategyName = "Нет" };
            S.InitializeData();

            TesterData data = Load(S, WriteHistory(10));

            Assert.Empty(data.Candles);
            Assert.Equal(new[] { "Тестирование данной стратегии не поддерживается." }, data.Errors);
        }
    }
}
