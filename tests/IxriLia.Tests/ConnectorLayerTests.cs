/*
 * Drives the program's connector adapter end to end against the terminal the fixture connects: a
 * live order that comes back as an order and a trade, an emulator-account order that fills without
 * reaching the terminal, and an order on an unknown security that is rejected. Each test
 * subscribes local handlers that push events into blocking collections, sends one order, and then
 * pulls the matching events with Take, which fails with a timeout rather than hanging. The
 * connector is a shared static, so every handler is removed in a finally block.
 */
using IxriLia.Connector;
using StrategyInterface;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace IxriLia.Tests
{
    /// <summary>
    /// Test classes that join this collection run one at a time, not in parallel.
    /// </summary>
    [CollectionDefinition("Terminal", DisableParallelization = true)]
    public class TerminalCollection { }

    /// <summary>
    /// The connector layer as the program joins it: ConnectorHelper.Connector (the emulator adapter
    /// over QuikConnector) against the stand-in terminal that ModulesFixture connects it to.
    /// </summary>
    [Collection("QUIK stand-in")]
    public class ConnectorLayerTests : IClassFixture<ModulesFixture>
    {
        private const string Client = "10001", Account = "L01-00000F00";
        private static IConnectorAdapter Connector => ConnectorHelper.Connector;

        /// <summary>
        /// xUnit builds a new instance for each test, so this wait runs before every test.
        /// </summary>
        public ConnectorLayerTests(ModulesFixture fixture)
        {
            QuikStandInFixture.WaitFor(() => Connector.IsCompleteAdding && Connector.IsTerminalConnected);
            Thread.Sleep(1000); // the emulator's worker starts on its next 500 ms tick
        }

        /// <summary>
        /// Discards items that don't match. It throws only when a single 10-second wait gets
        /// nothing, so a steady stream of non-matching items can keep it waiting longer.
        /// </summary>
        private static T Take<T>(BlockingCollection<T> items, Func<T, bool> match)
        {
            T item;
            while (items.TryTake(out item, 10000))
                if (match(item)) return item;
            throw new TimeoutException(typeof(T).Name);
        }

        [Fact]
        public void LiveOrderReachesTheTerminalAndComesBackAsOrderAndTrade()
        {
            var orders = new BlockingCollection<IOrder>();
            var trades = new BlockingCollection<ITrade>();
            // The handlers are held in locals so that the finally block removes the same delegate
            // instances; left attached, they would keep filling these collections during later
            // tests.
            Order_Handler onOrder = (o, is_new) => orders.Add(o);
            // The position the program holds when it sees the trade: a robot reads it before it sends again
            int before = Connector.getPosition(Client, Account, "TQBR", "SBER", 0).Quantity, seen = before, atTrade = before;
            Position_Handler onPosition = p => { if (p.Account == Account && p.SecCode == "SBER") seen = p.Quantity; };
            Trade_Handler onTrade = t => { atTrade = seen; trades.Add(t); };
            Connector.OnOrder += onOrder;
            Connector.OnTrade += onTrade;
            Connector.OnPositionChanged += onPosition;
            try
            {
                // The returned transaction id is the only link to the order events that follow.
                long transId = Connector.SendOrder(Account, Client, "TQBR", "SBER", Operation.Buy, 260m, 1, TransOwner.User, "test");

                IOrder order = Take(orders, o => o.TransID == transId);
                Assert.Equal(Operation.Buy, order.Operation);
                Assert.Equal(260m, order.Price);
                Assert.Equal(1, order.Quantity);
                ITrade trade = Take(trades, t => t.OrderNum == order.OrderNum);
                Assert.Equal(Operation.Buy, trade.Operation);
                Assert.Equal(1, trade.Quantity);
                // A limit buy at 260 may fill at any price up to 260.
                Assert.True(trade.Price <= 260m);
                // The position event must arrive before the trade event: starting from 5, seen is
                // 6 when OnTrade fires, so atTrade is 6.
                Assert.Equal(before + 1, atTrade);
                Assert.Equal(TransactionStatus.Success, Connector.getTransaction(Account, transId).Status);
            }
            finally
            {
                Connector.OnOrder -= onOrder;
                Connector.OnTrade -= onTrade;
                Connector.OnPositionChanged -= onPosition;
            }
        }

        [Fact]
        public void EmulatorAccountOrderFillsAgainstTerminalPricesAndNeverReachesTheTerminal()
        {
            const string emuAccount = "EMUACC_901";
            var trades = new BlockingCollection<ITrade>();
            var replies = new BlockingCollection<ITransactionReply>();
            Trade_Handler onTrade = t => trades.Add(t);
            TransReply_Handler onReply = r => replies.Add(r);
            // A subscriber that fails on the order's reply costs the emulator that message only.
            bool failed = false;
            // The failed flag makes this handler throw only once, on the first reply for the
            // emulator account; the trade asserted below must still arrive.
            TransReply_Handler failing = r => { if (r.Account == emuAccount && !failed) { failed = true; throw new InvalidOperationException("subscriber"); } };
            Connector.OnTransReply += failing;
            Connector.OnTrade += onTrade;
            Connector.OnTransReply += onReply;
            try
            {
                Connector.SendOrder(emuAccount, Client, "TQBR", "SBER", Operation.Buy, 260m, 3, TransOwner.User, "test");

                ITrade trade = Take(trades, t => t.Account == emuAccount);
                Assert.Equal(Operation.Buy, trade.Operation);
                Assert.Equal(3, trade.Quantity);
                // A new buy fills at the terminal's offer, not at its own limit.
                Assert.True(trade.Price < 260m);
                // The terminal would have answered (and refused the account); the emulator's own
                // record stays "sent".
                Assert.DoesNotContain(replies, r => r.Account == emuAccount && r.Status != TransactionStatus.SentToQUIK);
                // The real-mode trade list must not hold the emulator account's fill.
                Assert.DoesNotContain(Connector.getTrades(TradeMode.Real), t => t.Account == emuAccount);
            }
            finally
            {
                Connector.OnTransReply -= failing;
                Connector.OnTrade -= onTrade;
                Connector.OnTransReply -= onReply;
            }
        }

        [Fact]
        public void OrderOnUnknownSecurityIsRejectedWithTheTerminalsMessage()
        {
            var replies = new BlockingCollection<ITransactionReply>();
            TransReply_Handler onReply = r => replies.Add(r);
            Connector.OnTransReply += onReply;
            try
            {
                // "NOPE" is a security code that the terminal does not know.
                long transId = Connector.SendOrder(Account, Client, "TQBR", "NOPE", Operation.Buy, 260m, 1, TransOwner.User, "test");

                ITransactionReply reply = Take(replies, r => r.TransID == transId);
                // The rejection carries the terminal's message, which names the code, and no order
                // number.
                Assert.Equal(TransactionStatus.ErrorConnection, reply.Status);
                Assert.Contains("NOPE", reply.ResultMsg);
                Assert.Null(reply.OrderNum);
                // The connector's stored record for the transaction is the same object that the
                // reply event delivered.
                Assert.Same(reply, Connector.getTransaction(Account, transId));
            }
            finally { Connector.OnTransReply -= onReply; }
        }
    }
}
