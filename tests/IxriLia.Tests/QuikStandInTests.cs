using Connector;
using QuikLuaConnector;
using QuikLuaConnector.DataStructures;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Operation = StrategyInterface.Operation;

// The program's state is static (its connector, settings, update check), so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Declaring this attribute by name is enough for the C# compiler to treat the method marked
    /// with it below as a module initializer, which then runs once before any code in the test
    /// assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace IxriLia.Tests
{
    internal static class TestAssembly
    {
        /// <summary>
        /// Points QuikLuaConnector.cfg at the program's stand-in ports before any test runs, since
        /// any test may be the first to reach ConnectorHelper, which reads the file once.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize() => QuikStandInFixture.WriteConfig(QuikStandInFixture.ProgramPorts);
    }

    /// <summary>
    /// Starts the stand-in terminal (stubs/quik) once and connects a QLuaAPI to it.
    /// </summary>
    public class QuikStandInFixture : IDisposable
    {
        public static readonly Version Version = typeof(QLuaAPI).Assembly.GetName().Version;
        public readonly QLuaAPI Api;
        /// <summary>
        /// The Error handler and the tests that read this list both lock on it, because errors are
        /// added by the connector and not by test code.
        /// </summary>
        public readonly List<string> Errors = new List<string>();
        private readonly Process standIn;

        public QuikStandInFixture()
        {
            standIn = StartStandIn(Version.ToString(), FreePorts());
            Api = new QLuaAPI();
            WriteConfig(ProgramPorts);
            Api.Error += (s, e) => { lock (Errors) Errors.Add(e.ErrorMessage); };
            Api.Start();
            // Start only begins connecting, so the fixture polls until the state becomes Connected
            // before any test uses Api.
            WaitFor(() => Api.State == ConnectorState.Connected);
        }

        /// <summary>
        /// The program's connector (ConnectorHelper) reads QuikLuaConnector.cfg once a process, so
        /// every stand-in started for it listens on these two ports. A test's own QLuaAPI gets a
        /// stand-in on other ports, and the file points back here once that client has read it.
        /// </summary>
        public static readonly int[] ProgramPorts = FreePorts();

        public static int[] FreePorts()
        {
            // Port 0 makes the OS pick the port. Both listeners stay open together, so the two
            // ports it picks are different.
            var listeners = new[] { new TcpListener(IPAddress.Loopback, 0), new TcpListener(IPAddress.Loopback, 0) };
            Array.ForEach(listeners, l => l.Start());
            int[] ports = listeners.Select(l => ((IPEndPoint)l.LocalEndpoint).Port).ToArray();
            Array.ForEach(listeners, l => l.Stop());
            return ports;
        }

        /// <summary>
        /// Writes the ports to QuikLuaConnector.cfg beside the connector assembly, where the next
        /// QLuaAPI reads them.
        /// </summary>
        public static void WriteConfig(int[] ports) =>
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(typeof(QLuaAPI).Assembly.Location), "QuikLuaConnector.cfg"),
                $"{{\"IO_Port\":{ports[0]},\"CB_Port\":{ports[1]}}}");

        /// <summary>
        /// Runs the stand-in on the given ports (the program's by default) and writes them to
        /// QuikLuaConnector.cfg.
        /// </summary>
        public static Process StartStandIn(string bridgeVersion, int[] ports = null)
        {
            ports = ports ?? ProgramPorts;
            WriteConfig(ports);

            // The stub lives in the source tree, so the search walks up from the test output
            // directory until a folder holds stubs/quik/quik.lua.
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "quik", "quik.lua"))) dir = Path.GetDirectoryName(dir);
            // The first port is given as --io and the second as --cb, matching IO_Port and CB_Port
            // in the config. Standard output is redirected so the banner can be read.
            Process p = Process.Start(new ProcessStartInfo("lua5.4", $"quik.lua --io {ports[0]} --cb {ports[1]} --version {bridgeVersion} --tick 100")
            { WorkingDirectory = Path.Combine(dir, "stubs", "quik"), UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("QUIK stand-in", p.StandardOutput.ReadLine());
            return p;
        }

        public static void WaitFor(Func<bool> condition)
        {
            // The loop checks up to 200 times, 50 ms apart, so it waits about 10 s at most. The
            // assertion checks once more, so a condition that turns true at the very end still
            // passes.
            for (int i = 0; i < 200 && !condition(); i++) Thread.Sleep(50);
            Assert.True(condition());
        }

        public void Dispose()
        {
            Api.Stop();
            standIn.Kill();
            standIn.WaitForExit();
        }
    }

    /// <summary>
    /// QuikLuaConnector's jobs through QLuaAPI against the stand-in terminal. The collection keeps
    /// other classes that write QuikLuaConnector.cfg from running at the same time.
    /// </summary>
    [Collection("QUIK stand-in")]
    public class QuikStandInTests : IClassFixture<QuikStandInFixture>
    {
        private const string Client = "10001", Account = "L01-00000F00";
        /// <summary>
        /// Interlocked.Increment makes each transaction's TRANS_ID unique within the run: the first
        /// is 101, then 102, and so on.
        /// </summary>
        private static long transId = 100;
        private readonly QuikStandInFixture fixture;
        private QLuaAPI Api => fixture.Api;

        public QuikStandInTests(QuikStandInFixture fixture) { this.fixture = fixture; }

        private static T Take<T>(BlockingCollection<T> items, Func<T, bool> match)
        {
            // One 5 s deadline covers the whole search. Items that don't match are taken and
            // dropped.
            DateTime end = DateTime.Now.AddSeconds(5);
            T item;
            // Each wait lasts only as long as the time left. For example, at 4.2 s elapsed it
            // waits at most 800 ms. The Math.Max keeps the timeout from going negative once the
            // deadline has passed.
            while (items.TryTake(out item, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
                if (match(item)) return item;
            // The exception's message is the item type's name, so a failure shows which kind of
            // event never arrived.
            throw new TimeoutException(typeof(T).Name);
        }

        private static Dictionary<string, string> Transaction(string action, params string[] keyValues)
        {
            // Every transaction starts from the same class, security, account and client code, and
            // gets a fresh TRANS_ID.
            var t = new Dictionary<string, string> { ["TRANS_ID"] = Interlocked.Increment(ref transId).ToString(), ["ACTION"] = action,
                ["CLASSCODE"] = "TQBR", ["SECCODE"] = "SBER", ["ACCOUNT"] = Account, ["CLIENT_CODE"] = Client };
            // The rest of the arguments are read as key, value pairs that add fields or replace
            // base ones. For example, ("OPERATION", "B") sets OPERATION to B. With an odd count,
            // the last keyValues[i + 1] is out of range.
            for (int i = 0; i < keyValues.Length; i += 2) t[keyValues[i]] = keyValues[i + 1];
            return t;
        }

        [Fact]
        public void ConnectsAfterTheVersionCheck()
        {
            Assert.Equal(QuikStandInFixture.Version, Api.ServiceFunctions.getScriptVersion());
            Assert.True(Api.ServiceFunctions.getQuikVersion() >= new Version("7.27.1.0"));
            // The short pause checks that the connection is still up after the version check, not
            // just right after connecting.
            Thread.Sleep(300);
            Assert.Equal(ConnectorState.Connected, Api.State);
            // The filter matches the wording of the version-mismatch message asserted in the next
            // test.
            lock (fixture.Errors) Assert.Empty(fixture.Errors.Where(e => e.Contains("верси")));
        }

        [Fact]
        public void WrongBridgeVersionStopsTheConnectionForGood()
        {
            using (Process standIn = QuikStandInFixture.StartStandIn("0.9.0.0", QuikStandInFixture.FreePorts()))
            {
                var api = new QLuaAPI();
                QuikStandInFixture.WriteConfig(QuikStandInFixture.ProgramPorts);
                var errors = new BlockingCollection<string>();
                api.Error += (s, e) => errors.Add(e.ErrorMessage);
                try
                {
                    api.Start();
                    Assert.Equal($"Для корректной работы требуется lua скрипт версии {QuikStandInFixture.Version}. Возможно скрипт не был перезапущен после обновления.",
                        Take(errors, e => true));
                    QuikStandInFixture.WaitFor(() => api.State == ConnectorState.Disconnected);
                    Thread.Sleep(3000); // longer than the 2.5 s reconnect delay
                    // The client is still disconnected after more than the reconnect delay, which
                    // shows it made no retry.
                    Assert.Equal(ConnectorState.Disconnected, api.State);
                }
                finally
                {
                    api.Stop();
                    standIn.Kill();
                }
            }
        }

        [Fact]
        public void SecuritiesAndTheirInfo()
        {
            Assert.Equal(new[] { "TQBR", "SPBFUT" }, Api.Securities.getClassesList());
            Assert.Equal(new[] { "SBER", "GAZP" }, Api.Securities.getClassSecurities("TQBR"));
            SecurityInfo sber = Api.Securities.getSecurityInfo("TQBR", "SBER");
            Assert.Equal("Сбербанк", sber.ShortName);
            Assert.Equal(10m, sber.LotSize);
            Assert.Equal(0.01m, sber.StepPrice);
            Assert.Equal(new DateTime(2027, 3, 18), Assert.Single(Api.Securities.getSecurities("SPBFUT")).MatDate);
        }

        [Fact]
        public void ParametersAndTheirSubscription()
        {
            Dictionary<ParamName, ParamValue> p = Api.Params.getParams("TQBR", "SBER", new[] { ParamName.BID, ParamName.OFFER, ParamName.LOTSIZE });
            // param_value is a string, so both sides are parsed with the invariant culture before
            // the bid and offer are compared.
            Assert.True(decimal.Parse(p[ParamName.BID].param_value, CultureInfo.InvariantCulture) < decimal.Parse(p[ParamName.OFFER].param_value, CultureInfo.InvariantCulture));
            Assert.Equal("10", p[ParamName.LOTSIZE].param_value);

            var pushed = new BlockingCollection<OnParamsResult>();
            OnParamsHandler handler = r => pushed.Add(r);
            Api.Events.OnParam += handler;
            try
            {
                Assert.True(Api.Params.SubscribeOnParam("TQBR", "GAZP", new[] { ParamName.LAST }));
                // The match on sec_code skips pushes for securities other than GAZP that may come
                // through the shared client.
                Assert.Equal(new[] { "LAST" }, Take(pushed, r => r.sec_code == "GAZP").parameters.Keys);
                Assert.True(Api.Params.UnSubscribeOnParam("TQBR", "GAZP"));
            }
            finally { Api.Events.OnParam -= handler; }
        }

        [Fact]
        public void OrderBookAndItsSubscription()
        {
            QuoteLevel2 book = Api.DepthOfMarket.GetQuoteLevel2("TQBR", "SBER");
            Assert.Equal(5, book.Bid.Length);
            // A book whose levels don't cross has its highest bid below its lowest offer.
            Assert.True(book.Bid.Max(b => b.Price) < book.Offer.Min(o => o.Price));

            var pushed = new BlockingCollection<QuoteLevel2>();
            QuoteHandler handler = q => pushed.Add(q);
            Api.Events.OnQuote += handler;
            try
            {
                Assert.True(Api.DepthOfMarket.Subscribe("TQBR", "SBER"));
                Assert.True(Api.DepthOfMarket.IsSubscribed("TQBR", "SBER"));
                // A pushed book has to match the snapshot's depth on the offer side as well.
                Assert.Equal(5, Take(pushed, q => q.SecCode == "SBER").Offer.Length);
                Assert.True(Api.DepthOfMarket.UnSubscribe("TQBR", "SBER"));

                // dropping all with the server flag drops the terminal's own subscription too
                Api.DepthOfMarket.ServerSubscribe("TQBR", "GAZP");
                Assert.True(Api.DepthOfMarket.UnSubscribeAll(true));
                Assert.True(Api.DepthOfMarket.ServerSubscribe("TQBR", "GAZP"));
            }
            finally { Api.Events.OnQuote -= handler; }
        }

        [Fact]
        public void CrossingOrderGivesReplyOrderAndTrade()
        {
            var orders = new BlockingCollection<Order>();
            var trades = new BlockingCollection<Trade>();
            OrderHandler onOrder = o => orders.Add(o);
            TradeHandler onTrade = t => trades.Add(t);
            // The handlers are attached before the order is sent, so the order and trade events
            // raised while it runs are not missed.
            Api.Events.OnOrder += onOrder;
            Api.Events.OnTrade += onTrade;
            try
            {
                TransactionReply reply = Api.Transaction.sendSyncTransaction(Transaction("NEW_ORDER", "OPERATION", "B", "PRICE", "260", "QUANTITY", "3"), 5000);
                Assert.Equal(3, reply.Status);
                Trade trade = Take(trades, t => t.OrderNum == reply.OrderNum);
                Assert.Equal(Operation.Buy, trade.Operation);
                Assert.Equal(3, trade.Quantity);
                // The search waits for the order update that shows no balance left and the Active
                // flag cleared, not just the first update for this order.
                Take(orders, o => o.OrderNum == reply.OrderNum && o.Balance == 0 && !o.Flags.HasFlag(OrderTradeFlags.Active));
                // The same trade must also show up when trades are queried directly, not only
                // through the event.
                Assert.Contains(trade.TradeNum, Api.Trades.getTrades(Client, Account).Select(t => t.TradeNum));
            }
            finally
            {
                Api.Events.OnOrder -= onOrder;
                Api.Events.OnTrade -= onTrade;
            }
        }

        [Fact]
        public void RestingOrderIsListedAndKillCancelsIt()
        {
            TransactionReply placed = Api.Transaction.sendSyncTransaction(Transaction("NEW_ORDER", "OPERATION", "S", "PRICE", "290", "QUANTITY", "1"), 5000);
            // Selling at 290 leaves the order resting, so it has to appear in the active list for
            // its account and security.
            Assert.Contains(placed.OrderNum, Api.Orders.getActiveOrders(Client, Account, "TQBR", "SBER").Select(o => o.OrderNum));

            TransactionReply killed = Api.Transaction.sendSyncTransaction(Transaction("KILL_ORDER", "ORDER_KEY", placed.OrderNum.ToString()), 5000);
            Assert.Equal(3, killed.Status);
            // The order is looked up by number after the kill, and it must carry the Canceled flag
            // as well as be gone from the active list.
            Assert.True(Api.Orders.getOrderByNumber("TQBR", placed.OrderNum).Flags.HasFlag(OrderTradeFlags.Canceled));
            Assert.DoesNotContain(placed.OrderNum, Api.Orders.getActiveOrders(Client, Account, "TQBR", "SBER").Select(o => o.OrderNum));
        }

        [Fact]
        public void CandlesFromADataSource()
        {
            var done = new TaskCompletionSource<CandleInfo[]>();
            DateTime now = DateTime.Now;
            // The window runs from one hour back to one minute ahead of now, so the latest bar is
            // included. The callback completes the TaskCompletionSource that the test waits on.
            Api.ChartFunctions.getCandlesAsync("TQBR", "SBER", now.AddHours(-1), now.AddMinutes(1), CandleInterval.M5, c => done.SetResult(c));
            Assert.True(done.Task.Wait(20000));
            Assert.NotEmpty(done.Task.Result);
            Assert.All(done.Task.Result, c =>
            {
                // With the M5 interval, each bar must start on a minute that divides by 5.
                Assert.Equal(0, c.DateTime.Minute % 5);
                Assert.True(c.Low <= Math.Min(c.Open, c.Close) && Math.Max(c.Open, c.Close) <= c.High);
            });
        }
    }
}
