/*
 * Runs end-to-end checks of per-instrument robots, the risk, stop-loss and schedule modules,
 * algo-order splitting, chain completion, order logging and trade journaling, all through the
 * shared ConnectorHelper.Connector that ModulesFixture starts once for the class against a
 * separately launched terminal process. Most tests build a Settings_item with Item, enable it
 * directly or through Run, poll QuikStandInFixture.WaitFor until the connector's transactions,
 * trades, stop orders, module state or log rows show the expected effect, and then disable and
 * dispose the item. The connector, LogHelper's event, the strategy list and the id counter are
 * static and shared, so the xUnit collection keeps these tests from running in parallel with the
 * other classes in that collection.
 */
using CysaNix;
using CysaNix.Config;
using IxriLia.Components;
using IxriLia.Components.AlgoOrders;
using IxriLia.Components.Log;
using IxriLia.Connector;
using IxriLia.Modules;
using IxriLia.Strategy;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using LogEventArgs = IxriLia.Components.Log.LogEventArgs;

namespace IxriLia.Tests
{
    /// <summary>
    /// The stand-in terminal on free ports and the program's own connector (ConnectorHelper: the
    /// QUIK adapter, the emulator adapter and the trade journal) connected to it.
    /// </summary>
    public class ModulesFixture : IDisposable
    {
        /// <summary>
        /// The terminal process this fixture owns; it is killed both when construction fails and in
        /// Dispose.
        /// </summary>
        private readonly Process standIn;

        public ModulesFixture()
        {
            // Program.ConfigPath has to exist before settings are read; CreateDirectory does
            // nothing when the directory is already there.
            Directory.CreateDirectory(Program.ConfigPath);
            standIn = QuikStandInFixture.StartStandIn(QuikStandInFixture.Version.ToString());
            try
            {
                // The program reaches SettingsHelper before ConnectorHelper (MainForm's tab manager)
                SettingsHelper.GetSettingsList();
                // Start only begins the connection, so the wait below holds the tests back until
                // the connector reports IsCompleteAdding.
                ConnectorHelper.Connector.Start();
                QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.IsCompleteAdding);
            }
            catch
            {
                // A constructor that throws never yields an object for xUnit to dispose, so the
                // process is killed here before rethrowing.
                standIn.Kill();
                throw;
            }
        }

        public void Dispose()
        {
            // The connector stops before its terminal goes away, and WaitForExit blocks until the
            // process has really ended before the next class can start one.
            ConnectorHelper.Connector.Stop();
            standIn.Kill();
            standIn.WaitForExit();
        }
    }

    /// <summary>
    /// A plug-in strategy as a strategy\*.dll gives it, but without the price-chart control.
    /// </summary>
    public class NoChartStrategy : StrategyBase
    {
    }

    /// <summary>
    /// Robots of enabled instruments (ModulesManager with its modules), algo orders and the trade
    /// journal against the stand-in terminal. SBER holds 10 lots, SiH7 2 contracts, GAZP nothing.
    /// </summary>
    [Collection("QUIK stand-in")]
    public class ModulesTests : IClassFixture<ModulesFixture>
    {
        /// <summary>
        /// On the futures market the account doubles as the client code, as the stop-loss test
        /// shows.
        /// </summary>
        private const string Client = "10001", Account = "L01-00000F00", FutAccount = "SPBFUT00ABC";
        /// <summary>
        /// The first Interlocked.Increment yields 9001, and every later item gets the next number,
        /// so no two items in one run share an id.
        /// </summary>
        private static int lastId = 9000;

        /// <summary>
        /// The setup callback runs before InitializeData, so anything InitializeData derives sees
        /// the test's own settings rather than the defaults.
        /// </summary>
        private static Settings_item Item(string secCode, string classCode, string account, Action<Settings_item> setup)
        {
            var S = new Settings_item { id = Interlocked.Increment(ref lastId), SecCode = secCode, ClassCode = classCode, Real_Account = account, ClientCode = Client, StrategyName = "Нет" };
            setup(S);
            S.InitializeData();
            return S;
        }

        /// <summary>
        /// Turns the instrument on, as MainForm.SecEnableDisable does, waits for the condition and
        /// turns it off again; returns the log rows written for the instrument meanwhile.
        /// </summary>
        private static List<string> Run(Settings_item S, Func<bool> condition)
        {
            var log = new List<string>();
            // Only rows whose SecID matches this item are kept. The lock guards the list, because
            // the event can fire on another thread while the test reads it.
            EventHandler<LogEventArgs> handler = (s, e) => { if (e.Message.SecID == S.id) lock (log) log.Add(e.Message.Message); };
            LogHelper.OnLogEvent += handler;
            try
            {
                S.Enabled = true;
                QuikStandInFixture.WaitFor(condition);
            }
            finally
            {
                // Disabling, unsubscribing and disposing happen in finally even when WaitFor
                // throws, so a failed test leaves no running robot or stray handler behind for the
                // next test.
                S.Enabled = false;
                LogHelper.OnLogEvent -= handler;
                S.Dispose();
            }
            // The copy is taken under the lock because late events may still arrive.
            lock (log) return log.ToList();
        }

        private static ITransactionReply[] Transactions(string account, string classCode, string secCode) =>
            ConnectorHelper.Connector.getTransactions(Client, account, classCode, secCode);

        /// <summary>
        /// GAZP with a constructor strategy whose long signal holds all day.
        /// </summary>
        private static Settings_item AllDayLong(TradeMode mode)
        {
            // The configuration is identified by Id 77, and the item refers to it through
            // CustomStrategyConfigId.
            var config = new CustomStrategyConfig { Id = 77, Name = "Весь день" };
            // The single datetime condition spans 00:00:00 to 23:59:59, so the long signal holds
            // at any time the test runs.
            config.OpenLong.Add(new ConditionID(config, ConditionType.datetime, 0, 0, 0, new TimeParams(TimeSpan.Zero, new TimeSpan(23, 59, 59), false, new int[0])));
            // Every saved config with Id 77 is filtered out before the new one is appended, so
            // repeated runs replace it instead of adding duplicates.
            CustomStrategyHelper.Save(CustomStrategyHelper.GetConfigList().Where(a => a.Id != 77).Concat(new[] { config }).ToList());

            // SkipFirstDeal is false so that the very first signal trades; the trade mode is
            // stored as a byte.
            Settings_item S = Item("GAZP", "TQBR", Account, s => { s.StrategyName = "Конструктор"; s.CustomStrategyConfigId = 77; s.SkipFirstDeal = false; s.GUI_TradeMode = (byte)mode; });
            // The price chart the constructor reads its candles from
            S.StrategyConfig.Tables["controls"].Rows[0]["Price_0"] = "SBER_M1";
            return S;
        }

        [Fact]
        public void ConstructorStrategyWhoseConditionHoldsSendsItsOpeningOrder()
        {
            // The test passes once a buy NEW_ORDER owned by the strategy shows up in GAZP's
            // transactions.
            Run(AllDayLong(TradeMode.Real), () => Transactions(Account, "TQBR", "GAZP").Any(t => t.Action == "NEW_ORDER" && t.Owner == TransOwner.Strategy && t.Operation == Operation.Buy));
        }

        [Fact]
        public void PaperRobotSendsOneOpeningOrderForItsSignalAndNoneWhileTheLongIsOpen()
        {
            Settings_item S = AllDayLong(TradeMode.Emulator);
            S.Enabled = true;
            try
            {
                // The emulator leaves its replies unanswered (sent): the order's chain stays open until the order fills
                QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.getTrades(S).Any());
                Thread.Sleep(1500);
                Assert.Single(Transactions(S.Account, "TQBR", "GAZP"), t => t.Action == "NEW_ORDER" && t.Owner == TransOwner.Strategy);
            }
            finally
            {
                S.Enabled = false;
                S.Dispose();
            }
        }

        [Fact]
        public void ChainEndsOnceOnARefusedStopOrderAndOnARepeatedCancel()
        {
            int ends = 0;
            var stop = new Chain(ChainType.NewStopOrder, 1, 0, 0, 1, Operation.Sell);
            stop.ChainComplete += (s, e) => ends++;
            // The fake reply answers ErrorConnection for Status and null for every other member.
            // That single refusal must end the chain exactly once, which brings ends to 1.
            stop.OnTransReply(StrategyEditorTests.Fake<ITransactionReply>.Of((n, a) => n == "get_Status" ? TransactionStatus.ErrorConnection : null));
            Assert.Equal(1, ends);

            // An order cancelled with nothing filled, reported twice
            var order = new Chain(ChainType.NewOrder, 2, 0, 0, 1, Operation.Buy);
            order.ChainComplete += (s, e) => ends++;
            // Quantity and Balance are both 1, so nothing filled. The second OnOrder call with the
            // same killed order must not raise ChainComplete again, which keeps ends at 2.
            IOrder killed = StrategyEditorTests.Fake<IOrder>.Of((n, a) => n == "get_State" ? OrderState.Killed : n == "get_Quantity" || n == "get_Balance" ? 1 : null);
            order.OnOrder(killed);
            order.OnOrder(killed);
            Assert.Equal(2, ends);
        }

        [Fact]
        public void StopLossPlacesItsStopForTheOpenPosition()
        {
            // On the futures market the terminal's client code is the account
            Settings_item S = Item("SiH7", "SPBFUT", FutAccount, s => { s.ClientCode = FutAccount; s.UseStops = 1; });

            // A sell stop closes the long position in SiH7. The ?. guards a stop order whose
            // transaction the connector does not know, and the owner check separates the stop-loss
            // module's stop from any other stop order.
            Run(S, () => ConnectorHelper.Connector.getActiveStopOrders(FutAccount, FutAccount, "SPBFUT", "SiH7")
                .Any(o => o.Operation == Operation.Sell && ConnectorHelper.Connector.getTransaction(FutAccount, o.TransId)?.Owner == TransOwner.StopLoss));
        }

        [Fact]
        public void RiskModuleStopsTheInstrumentAtItsLossLimit()
        {
            Settings_item S = Item("GAZP", "TQBR", Account, s => { s.LossesControl = 1; s.SecProfitLoss = 1000000m; });
            // The module is fetched before Run, because Run disposes the item.
            RiskManagement risk = S.ModulesManager.GetModule<RiskManagement>();

            // Run returns as soon as the module's state reaches Reached, and only then is the log
            // checked for the loss-limit row.
            List<string> log = Run(S, () => risk.ProfitLossState == RiskManagement.RiskProfitLossState.Reached);

            Assert.Contains(log, m => m.StartsWith("Получен максимальный убыток по инструменту"));
        }

        [Fact]
        public void ScheduleClosesThePositionInsideTheCloseWindow()
        {
            // Worked example: at 10:00 the window ends at 10:30. At 23:45, 23:45 plus 30 minutes
            // would pass 24:00, so Min picks one tick before the day ends.
            TimeSpan now = ConnectorHelper.Connector.ServerDateTime.TimeOfDay;
            // The window ends at most at the day's end: a close time is a time of day.
            TimeSpan end = TimeSpan.FromTicks(Math.Min(now.Add(TimeSpan.FromMinutes(30)).Ticks, TimeSpan.FromDays(1).Ticks - 1));
            Settings_item S = Item("SBER", "TQBR", Account, s => { s.CloseTimer1Enabled = true; s.CloseTimer1Value = end; s.CloseTimer1Period = 3600; });

            // SBER holds a long position, so closing it on the timer is a sell carrying the
            // timer's Info text.
            Run(S, () => Transactions(Account, "TQBR", "SBER").Any(t => t.Action == "NEW_ORDER" && t.Info == "Закрытие позиции по времени" && t.Operation == Operation.Sell));
        }

        [Fact]
        public void IcebergAndLadderSplitIntoThePartsTheirSettingsGive()
        {
            // The item is built without Item, so neither setup nor InitializeData runs. Only the
            // algo-order settings below matter here.
            var S = new Settings_item { id = Interlocked.Increment(ref lastId), SecCode = "SBER", ClassCode = "TQBR", Real_Account = Account, ClientCode = Client };
            AlgoOrdersConfig config = S.OpenAlgoOrdersSettings;
            config.IcebergVisibleQuantity = 3;
            config.LadderFirstLevelQuantity = 4;
            config.LadderLotsMultiplierType = LadderLotsMultiplierType.SubtractiveTheDifference;
            config.LadderLotsMultiplier = 1;
            config.LadderStepUnits = AlgoOrderUnit.Price;
            config.LadderStepValue = 1;
            config.LadderDirection = LadderDirection.Increasing;

            // Worked example: with 3 visible, 10 lots split into 3+3+3+1, each part at 200.
            long iceberg = AlgoOrdersHelper.SendIcebergOrder(S, TransOwner.User, Operation.Buy, 200m, 10, true);
            // Worked example: the first level has 4 lots and each further level one fewer, giving
            // 4+3+2+1=10, with levels 1 price unit apart going up from 200.
            long ladder = AlgoOrdersHelper.SendLadderOrder(S, TransOwner.User, Operation.Buy, 200m, 10, true);
            try
            {
                AlgoOrderPart[] parts = ((IcebergOrder)AlgoOrdersHelper.GetAlgoOrder(iceberg)).GetParts();
                Assert.Equal(new[] { 3, 3, 3, 1 }, parts.Select(p => p.Quantity));
                Assert.All(parts, p => Assert.Equal(200m, p.Price));

                parts = ((LadderOrder)AlgoOrdersHelper.GetAlgoOrder(ladder)).GetParts();
                Assert.Equal(new[] { 4, 3, 2, 1 }, parts.Select(p => p.Quantity));
                Assert.Equal(new[] { 200m, 201m, 202m, 203m }, parts.Select(p => p.Level));
            }
            finally
            {
                // Both algo orders are killed even if an assertion fails, so they do not keep
                // working during later tests.
                AlgoOrdersHelper.KillAllAlgoOrders(TransOwner.User, S, "тест");
            }
        }

        [Fact]
        public void FilledTradeIsWrittenToTheJournal()
        {
            long transId = ConnectorHelper.Connector.SendOrder(Account, Client, "TQBR", "SBER", Operation.Buy, 260m, 1, TransOwner.User, "тест");
            ITrade trade = null;
            // The trade is matched through the order number that the connector recorded for this
            // transaction id. The ?. covers the time before the connector has the transaction.
            QuikStandInFixture.WaitFor(() => (trade = ConnectorHelper.Connector.getTrades(Client, Account, "TQBR", "SBER")
                .FirstOrDefault(t => t.OrderNum == ConnectorHelper.Connector.getTransaction(Account, transId)?.OrderNum)) != null);

            QuikStandInFixture.WaitFor(() =>
            {
                // Each poll opens its own connection. It requires exactly one row with the trade's
                // number, its time in the sortable "s" format, the account and quantity 1, so a
                // duplicate journal row fails the test just as a missing one does.
                using (var conn = new SQLiteConnection(SQLiteDB.db.connectionString))
                using (var cmd = new SQLiteCommand("SELECT count(*) FROM Trades WHERE number = @number AND date_time = @time AND account = @account AND quantity = 1", conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@number", trade.TradeNum);
                    cmd.Parameters.AddWithValue("@time", trade.DateTime.ToString("s"));
                    cmd.Parameters.AddWithValue("@account", Account);
                    return Convert.ToInt32(cmd.ExecuteScalar()) == 1;
                }
            });
        }

        [Fact]
        public void OrderIsLoggedAddedThenExecutedAtItsTradeAndStopOrderAddedThenActivated()
        {
            // A paper account: the stand-in's own order numbers start again with each stand-in,
            // while the program's connector, shared by the test classes, remembers the ones it saw
            const string emuAccount = "EMUACC_902";
            var log = new List<string>();
            EventHandler<LogEventArgs> handler = (s, e) => { lock (log) log.Add(e.Message.Message); };
            // Returns the log rows that start with the given prefix, in the order they arrived.
            Func<string, string[]> rows = start => { lock (log) return log.Where(m => m.StartsWith(start)).ToArray(); };
            QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.IsTerminalConnected);
            Thread.Sleep(1000); // the emulator's worker, which sends its events, starts on its next 500 ms tick
            LogHelper.OnLogEvent += handler;
            try
            {
                // The order rests until the emulator's next check fills it at the offer
                ConnectorHelper.Connector.SendOrder(emuAccount, Client, "TQBR", "SBER", Operation.Buy, 260m, 1, TransOwner.User, string.Empty);
                ITrade trade = null;
                QuikStandInFixture.WaitFor(() => (trade = ConnectorHelper.Connector.getTrades(Client, emuAccount, "TQBR", "SBER").FirstOrDefault()) != null);
                // The prefix shared by this order's rows. The expected pair is the row for the
                // order being added at 260.00 and then the row for its execution at the trade's
                // price.
                string order = $"Заявка* №{trade.OrderNum} Buy ";
                QuikStandInFixture.WaitFor(() => rows(order).Length == 2);
                Assert.Equal(new[] { order + "260.00 (1) добавлена.", order + trade.Price + " (1) исполнена." }, rows(order));

                // A sell stop above the last price fires at once
                ConnectorHelper.Connector.NewStopOrder(StopOrderType.StopLimit, Operation.Sell, TransOwner.User, string.Empty, emuAccount, Client, "TQBR", "SBER", 240m, 260m, 0, 1, 0, false, 0, false);
                long stopNum = 0;
                // FirstOrDefault over the order numbers gives 0 while no stop order exists yet, so
                // the wait keeps polling until a real number appears.
                QuikStandInFixture.WaitFor(() => (stopNum = ConnectorHelper.Connector.getStopOrders(Client, emuAccount, "TQBR", "SBER").Select(o => o.OrderNum).FirstOrDefault()) != 0);
                QuikStandInFixture.WaitFor(() => rows($"Стоп-заявка* №:{stopNum} ").Length == 2);
                // Split(' ')[2] takes the third word. For "Стоп-заявка* №:123 добавлена." that
                // word is "добавлена.", so the assertion checks only the order of the two events.
                Assert.Equal(new[] { "добавлена.", "активирована." }, rows($"Стоп-заявка* №:{stopNum} ").Select(m => m.Split(' ')[2]));
            }
            finally
            {
                LogHelper.OnLogEvent -= handler;
            }
        }

        [Fact]
        public void PaperBuyAtMarketGivesItsFillPriceAsThePositionPriceAndItsResultFromTheLastPrice()
        {
            Settings_item S = Item("SBER", "TQBR", Account, s => s.GUI_TradeMode = (byte)TradeMode.Emulator);
            S.Enabled = true;
            try
            {
                // As the main window's market buy sends it
                ConnectorHelper.Connector.SendOrder(S, Operation.Buy, TradeHelper.CalculateMarketPrice(S, Operation.Buy), 3, TransOwner.User, string.Empty);
                ITrade trade = null;
                QuikStandInFixture.WaitFor(() => (trade = ConnectorHelper.Connector.getTrades(S).FirstOrDefault()) != null);

                // The position price must settle on the fill price before the financial result is
                // checked. A result within ±10 means that only the move from the fill to the last
                // price counts.
                QuikStandInFixture.WaitFor(() => S.ModulesManager.Helper.GetEffectivePricePosition() == trade.Price);
                // 3 lots of 10 valued at the last price against 7500-odd paid
                Assert.InRange(S.ModulesManager.Helper.GetSecurityFinancialResult(), -10m, 10m);
            }
            finally
            {
                S.Enabled = false;
                S.Dispose();
            }
        }

        [Fact]
        public void PaperShortWithPercentCommissionsLosesTheOpeningAndTheClosingCommission()
        {
            Settings_item S = Item("SBER", "TQBR", Account, s =>
            {
                s.GUI_TradeMode = (byte)TradeMode.Emulator;
                s.USR_UseUserCommission = true;
                s.USR_CommissionType = 0;
                s.USR_BrokerCommissionOpen = 1;
                s.USR_BrokerCommissionClose = 1;
            });
            S.Enabled = true;
            try
            {
                ConnectorHelper.Connector.SendOrder(S, Operation.Sell, TradeHelper.CalculateMarketPrice(S, Operation.Sell), 3, TransOwner.User, string.Empty);
                ITrade trade = null;
                QuikStandInFixture.WaitFor(() => (trade = ConnectorHelper.Connector.getTrades(S).FirstOrDefault()) != null);

                // Worked example: if trade.Value is 7500, the expected result is -150, and the
                // assertion accepts anything from -160 to -140.
                QuikStandInFixture.WaitFor(() => S.ModulesManager.Helper.GetEffectivePricePosition() == trade.Price);
                // 1% of the 7500-odd sold, once for the sale and once for the buy that would close it
                Assert.InRange(S.ModulesManager.Helper.GetSecurityFinancialResult(), -2 * trade.Value / 100 - 10m, -2 * trade.Value / 100 + 10m);
            }
            finally
            {
                S.Enabled = false;
                S.Dispose();
            }
        }

        [Fact]
        public void StrategyWithoutPriceChartControlReportsItsFatalError()
        {
            // The strategy is registered only when no entry named NoChart exists yet, so other
            // runs in the same process do not add it twice.
            if (!StrategyHelper.Strategy_List.Any(a => a.Name == "NoChart"))
                StrategyHelper.Strategy_List.Add(new StrategyInfo("NoChart.dll", typeof(NoChartStrategy), "NoChart", "1.0.0.0", "", "", "", "", "", false));
            Settings_item S = Item("GAZP", "TQBR", Account, s => s.StrategyName = "NoChart");
            StrategyModule strategy = S.ModulesManager.GetModule<StrategyModule>();

            // Run returns once the strategy module reaches FatalError; the row must end with the
            // message about the missing price-chart control.
            List<string> log = Run(S, () => strategy.State == ModuleState.FatalError);

            Assert.Contains(log, m => m.EndsWith("Для корректной работы стратегия должна содержать контрол с идентификатором графика цены."));
        }
    }
}
