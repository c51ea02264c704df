/*
 * Tests QLuaAPI's line protocol against LoopbackBridge, a local server that listens on two free
 * ports and writes them into QuikLuaConnector.cfg beside the connector assembly. Each test creates
 * a bridge that reports a given script version, writes the program ports, subscribes to
 * StateChanged or Error, and starts the API. It then waits up to 5 s on an event before checking
 * the replies the API returned or the raw bytes the bridge recorded. The API is stopped in
 * finally, and disposing the bridge closes its listeners and accepted sockets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Connector;
using Newtonsoft.Json.Linq;
using QuikLuaConnector;
using QuikLuaConnector.DataStructures;
using Xunit;

namespace IxriLia.Tests
{
    /// <summary>
    /// In the collection of every test class that writes QuikLuaConnector.cfg, so they don't run at once.
    /// </summary>
    [Collection("QUIK stand-in")]
    public class QuikLuaConnectorTests
    {
        /// <summary>
        /// Requests are decoded and replies encoded with this one encoding, so the Cyrillic codes
        /// survive the round trip and can be compared byte for byte.
        /// </summary>
        private static readonly Encoding Cp1251 = Encoding.GetEncoding("Windows-1251");
        /// <summary>
        /// Reporting this version from getScriptVersion() lets the connection complete; a bridge
        /// that reports any other version makes the API raise Error.
        /// </summary>
        private static readonly string AssemblyVersion = typeof(QLuaAPI).Assembly.GetName().Version.ToString();

        [Fact]
        public void RequestAndReplyAreOneCp1251JsonLineEach()
        {
            using (var bridge = new LoopbackBridge(AssemblyVersion))
            {
                var api = new QLuaAPI();
                QuikStandInFixture.WriteConfig(QuikStandInFixture.ProgramPorts);
                var connected = new ManualResetEventSlim();
                ConnectorStateChangedEventArgs change = null;
                // A second subscriber besides QLuaAPI itself; it gets the old and the new state in their places.
                api.StateChanged += (s, e) => { if (e.NewState == ConnectorState.Connected) { change = e; connected.Set(); } };
                api.Start();
                try
                {
                    Assert.True(connected.Wait(5000));
                    Assert.Equal(ConnectorState.Connecting, change.OldState);

                    string[] securities = api.Securities.getClassSecurities("КЛАСС");

                    // The bridge's list ends with a trailing comma, yet the result has only the
                    // two codes, with no empty entry.
                    Assert.Equal(new[] { "СБЕР", "GAZP" }, securities);
                    byte[] request = bridge.Requests.First(r => Cp1251.GetString(r).Contains("getClassSecurities"));
                    Assert.Equal((byte)'\n', request.Last());
                    // The request is a single line: exactly one '\n', and it is the last byte.
                    Assert.Equal(1, request.Count(b => b == '\n'));
                    JObject json = JObject.Parse(Cp1251.GetString(request));
                    Assert.Equal("RunScript", (string)json["cmd"]);
                    Assert.Contains("getClassSecurities(\"КЛАСС\")", (string)json["args"]["code"]);
                    Assert.Contains(bridge.Requests, r => Cp1251.GetString(r).Contains("getScriptVersion()"));
                    Assert.Equal(ConnectorState.Connected, api.State);
                    // a bond's coupon and accrued interest have kopecks
                    SecurityInfo bond = api.Securities.getSecurityInfo("КЛАСС", "ОФЗ");
                    // Both values come from the bridge's getSecurityInfo answer, where they are
                    // written as 3.25 and 36.9.
                    Assert.Equal(3.25m, bond.AccruedInterest);
                    Assert.Equal(36.9m, bond.CouponValue);
                }
                finally { api.Stop(); }
            }
        }

        [Fact]
        public void AReplyThatComesAfterItsRequestTimedOutIsNotTakenForTheNextOne()
        {
            using (var bridge = new LoopbackBridge(AssemblyVersion))
            {
                var api = new QLuaAPI();
                QuikStandInFixture.WriteConfig(QuikStandInFixture.ProgramPorts);
                var connected = new ManualResetEventSlim();
                api.StateChanged += (s, e) => { if (e.NewState == ConnectorState.Connected) connected.Set(); };
                api.Start();
                try
                {
                    Assert.True(connected.Wait(5000));
                    // The bridge holds back slow()'s reply for 1.5 s, so the 500 ms call times out
                    // and returns null. The late reply must not be taken as the answer to the next
                    // request.
                    Assert.Null(api.RunScript<JObject>("return slow()", 500));

                    Assert.Equal(new[] { "СБЕР", "GAZP" }, api.Securities.getClassSecurities("КЛАСС"));
                }
                finally { api.Stop(); }
            }
        }

        [Fact]
        public void WrongScriptVersionStopsWithoutReconnect()
        {
            // A version that differs from the assembly's makes the API report an error naming the
            // expected version and close the connection.
            using (var bridge = new LoopbackBridge("0.9.0.0"))
            {
                var api = new QLuaAPI();
                QuikStandInFixture.WriteConfig(QuikStandInFixture.ProgramPorts);
                var error = new ManualResetEventSlim();
                string message = null;
                api.Error += (s, e) => { message = e.ErrorMessage; error.Set(); };
                api.Start();
                try
                {
                    Assert.True(error.Wait(5000));
                    Assert.Contains(AssemblyVersion, message);
                    Assert.True(bridge.Closed.Wait(5000));
                    // Past the 2.5 s reconnect delay nobody connects again.
                    Assert.False(bridge.Reconnected.Wait(3500));
                }
                finally { api.Stop(); }
            }
        }

        /// <summary>
        /// Loopback stand-in of the bridge's two ports, written into QuikLuaConnector.cfg beside
        /// the connector. IO answers each '\n'-terminated request with one reply line in cp1251.
        /// </summary>
        private class LoopbackBridge : IDisposable
        {
            /// <summary>
            /// Raw bytes of every request line, '\n' included, in the order they arrived.
            /// </summary>
            public readonly ConcurrentQueue<byte[]> Requests = new ConcurrentQueue<byte[]>();
            public readonly ManualResetEventSlim Closed = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Reconnected = new ManualResetEventSlim();
            /// <summary>
            /// Port 0 lets the OS choose a free port; the actual numbers are read back from
            /// LocalEndpoint when the config is written.
            /// </summary>
            private readonly TcpListener io = new TcpListener(IPAddress.Loopback, 0);
            private readonly TcpListener cb = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Guarded by a lock because both accept threads add to it and Dispose closes every
            /// socket in it.
            /// </summary>
            private readonly List<TcpClient> clients = new List<TcpClient>();
            private readonly string scriptVersion;

            public LoopbackBridge(string scriptVersion)
            {
                this.scriptVersion = scriptVersion;
                io.Start();
                cb.Start();
                string cfg = Path.Combine(Path.GetDirectoryName(typeof(QLuaAPI).Assembly.Location), "QuikLuaConnector.cfg");
                // Worked example: ports 50123 and 50124 give {"IO_Port":50123,"CB_Port":50124};
                // the doubled braces come out as single ones.
                File.WriteAllText(cfg, string.Format("{{\"IO_Port\":{0},\"CB_Port\":{1}}}",
                    ((IPEndPoint)io.LocalEndpoint).Port, ((IPEndPoint)cb.LocalEndpoint).Port));
                new Thread(Serve) { IsBackground = true }.Start();
                // The callback port accepts a single client and never reads from it; the exception
                // thrown once Dispose stops the listener is swallowed.
                new Thread(() => { try { lock (clients) clients.Add(cb.AcceptTcpClient()); } catch (Exception) { } }) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                try
                {
                    // Only the first IO client is served. Bytes are collected until '\n', and each
                    // complete line is queued, parsed and answered before the next line is read.
                    TcpClient client = io.AcceptTcpClient();
                    lock (clients) clients.Add(client);
                    NetworkStream stream = client.GetStream();
                    var line = new List<byte>();
                    int b;
                    while ((b = stream.ReadByte()) != -1)
                    {
                        line.Add((byte)b);
                        if (b != '\n') continue;
                        Requests.Enqueue(line.ToArray());
                        JObject request = JObject.Parse(Cp1251.GetString(line.ToArray()));
                        line.Clear();
                        string code = (string)request["args"]["code"];
                        // slow() answers after its caller's timeout, and alone on the line
                        if (code.Contains("slow()")) Thread.Sleep(1500);
                        // The reply echoes the request's id with status 1 and the data from
                        // Answer, which is how the API pairs each reply with its request.
                        byte[] reply = Cp1251.GetBytes(string.Format("{{\"id\":{0},\"status\":1,\"data\":{1}}}\n", (int)request["id"], Answer(code)));
                        stream.Write(reply, 0, reply.Length);
                        if (code.Contains("slow()")) Thread.Sleep(300);
                    }
                    // ReadByte returns -1 once the client closes its end. After that, Reconnected
                    // is set only if a second connection arrives on the IO port.
                    Closed.Set();
                    io.AcceptTcpClient();
                    Reconnected.Set();
                }
                catch (Exception) { }
            }

            private string Answer(string code)
            {
                // Answer checks substrings of the script in this order, and any script it does not
                // recognize gets JSON null.
                if (code.Contains("getScriptVersion()")) return "{\"version\":\"" + scriptVersion + "\"}";
                if (code.Contains("getInfoParam(\"VERSION\")")) return "{\"value\":\"8.13.1.6\"}";
                if (code.Contains("getClassSecurities(\"КЛАСС\")")) return "{\"list\":\"СБЕР,GAZP,\"}";
                if (code.Contains("getSecurityInfo(\"КЛАСС\",\"ОФЗ\")"))
                    return "{\"code\":\"ОФЗ\",\"name\":\"ОФЗ\",\"short_name\":\"ОФЗ\",\"class_code\":\"КЛАСС\",\"class_name\":\"\",\"face_value\":1000,\"face_unit\":\"SUR\",\"scale\":2," +
                        "\"mat_date\":20300515,\"lot_size\":1,\"isin_code\":\"\",\"regnumber\":\"\",\"min_price_step\":0.01,\"base_active_classcode\":\"\",\"base_active_seccode\":\"\"," +
                        "\"nextcoupon\":20270115,\"couponperiod\":182,\"couponvalue\":36.9,\"accruedint\":3.25,\"buybackdate\":0,\"buybackprice\":0,\"trade_currency\":\"SUR\",\"list_level\":1,\"qty_scale\":0}";
                return "null";
            }

            public void Dispose()
            {
                io.Stop();
                cb.Stop();
                lock (clients) clients.ForEach(c => c.Close());
            }
        }
    }
}
