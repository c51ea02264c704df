/*
 * Runs ClientSocketSlimEx against a TcpListener on loopback, on a port the OS picks. The tests
 * cover state order, exact bytes both ways, a throwing handler, a refused connect and the outgoing
 * queue overflow. StateChanged and the other events push into BlockingCollections, so each test
 * reads them in the order raised. Every helper waits at most Wait milliseconds and fails its
 * assert on a timeout instead of hanging.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Connector;
using SocketSlim;
using SocketSlim.Extensions;
using Xunit;

namespace IxriLia.Tests
{
    public class SocketSlimTests
    {
        /// <summary>
        /// Milliseconds allowed for every accept, state, read and event wait.
        /// </summary>
        private const int Wait = 5000;

        private static ClientSocketSlimEx NewClient(int port, BlockingCollection<ChannelState> states)
        {
            var client = new ClientSocketSlimEx(8192, 8192, true, AddressFamily.InterNetwork) { Host = "127.0.0.1", Port = port };
            // Queues each new state; BlockingCollection accepts adds from any thread.
            client.StateChanged += (s, e) => states.Add(e.NewState);
            return client;
        }

        private static TcpClient Accept(TcpListener listener)
        {
            // The client connects on its own after Start; the assert fails if no connection
            // arrives in time.
            Task<TcpClient> accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(Wait));
            return accept.Result;
        }

        private static ChannelState Next(BlockingCollection<ChannelState> states)
        {
            ChannelState state;
            // TryTake returns false when no state arrives within the wait, which fails the test.
            Assert.True(states.TryTake(out state, Wait));
            return state;
        }

        private static byte[] Read(TcpClient server, int count)
        {
            server.ReceiveTimeout = Wait;
            byte[] data = new byte[count];
            // A stream Read may return fewer bytes than asked, so this loops until count bytes are
            // in. A 0 means the peer closed and fails the assert, and ReceiveTimeout makes a
            // stalled read throw.
            for (int read = 0, n; read < count; read += n)
            {
                n = server.GetStream().Read(data, read, count - read);
                Assert.NotEqual(0, n);
            }
            return data;
        }

        /// <summary>
        /// Read after Start, when port 0 has been replaced by the port the OS chose.
        /// </summary>
        private static int Port(TcpListener listener) { return ((IPEndPoint)listener.LocalEndpoint).Port; }

        [Fact]
        public void ConnectsSendsAndReceivesExactBytes()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var states = new BlockingCollection<ChannelState>();
            var received = new BlockingCollection<byte[]>();
            var client = NewClient(Port(listener), states);
            client.BytesReceived += (s, m) => received.Add(m);

            client.Start();
            using (TcpClient server = Accept(listener))
            {
                Assert.Equal(ChannelState.Connecting, Next(states));
                Assert.Equal(ChannelState.Connected, Next(states));
                // QLuaService casts ChannelState to ConnectorState.
                Assert.Equal(ConnectorState.Connected, (ConnectorState)client.State);

                client.Send(Encoding.ASCII.GetBytes("ping\n"));
                // Exactly the five bytes sent, no more read.
                Assert.Equal("ping\n", Encoding.ASCII.GetString(Read(server, 5)));

                server.GetStream().Write(Encoding.ASCII.GetBytes("pong\n"), 0, 5);
                byte[] reply;
                // The reply is expected as a single BytesReceived call carrying all five bytes.
                Assert.True(received.TryTake(out reply, Wait));
                Assert.Equal("pong\n", Encoding.ASCII.GetString(reply));

                client.Stop();
                // Stop passes through Closing before Closed.
                Assert.Equal(ChannelState.Closing, Next(states));
                Assert.Equal(ChannelState.Closed, Next(states));
            }
            listener.Stop();
        }

        [Fact]
        public void HandlerExceptionGoesToErrorAndRemoteCloseEndsClosed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var states = new BlockingCollection<ChannelState>();
            var errors = new BlockingCollection<Exception>();
            var client = NewClient(Port(listener), states);
            // Every received chunk makes the handler throw.
            client.BytesReceived += (s, m) => { throw new InvalidOperationException("handler"); };
            client.Error += (s, e) => errors.Add(e.Exception);

            client.Start();
            using (TcpClient server = Accept(listener))
            {
                Assert.Equal(ChannelState.Connecting, Next(states));
                Assert.Equal(ChannelState.Connected, Next(states));
                server.GetStream().Write(new byte[] { 1 }, 0, 1);
                Exception error;
                // The handler's exception reaches Error unchanged, with its own message.
                Assert.True(errors.TryTake(out error, Wait));
                Assert.Equal("handler", error.Message);
            }

            // Leaving the using closes the server side; the next state after Connected must be
            // Closed, with no Closing between.
            Assert.Equal(ChannelState.Closed, Next(states));
            listener.Stop();
        }

        [Fact]
        public void RefusedConnectEndsClosedAndNextStartUsesNewPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int deadPort = Port(listener);
            // The port was free a moment ago and now nothing listens there, so the connect is
            // refused.
            listener.Stop();
            var states = new BlockingCollection<ChannelState>();
            var client = NewClient(deadPort, states);

            client.Start();
            Assert.Equal(ChannelState.Connecting, Next(states));
            // A refused connect goes from Connecting straight to Closed, never Connected.
            Assert.Equal(ChannelState.Closed, Next(states));
            Assert.Equal(ConnectorState.Disconnected, (ConnectorState)client.State);

            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The same client, given a new port, must connect there on its next Start.
            client.Port = Port(listener);
            client.Start();
            using (TcpClient server = Accept(listener))
            {
                Assert.Equal(ChannelState.Connecting, Next(states));
                Assert.Equal(ChannelState.Connected, Next(states));
            }
            client.Stop();
            listener.Stop();
        }

        [Fact]
        public void FullOutgoingQueueDropsOldestSend()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Set before Start and kept small, so the server side cannot take the whole 2 MiB send
            // while it reads nothing.
            listener.Server.ReceiveBufferSize = 4096;
            listener.Start();
            var states = new BlockingCollection<ChannelState>();
            var client = NewClient(Port(listener), states);
            client.Connected += (s, e) =>
            {
                // Set on the channel as soon as it connects, before any send is queued.
                e.Channel.SettingsAndStats.MaxOutgoingQueueLength = 2;
                e.Channel.SettingsAndStats.OutgoingQueueOverflowBehavior = OutgoingQueueOverflowBehavior.DiscardOldValueAndQueueNewValue;
            };

            client.Start();
            using (TcpClient server = Accept(listener))
            {
                Assert.Equal(ChannelState.Connecting, Next(states));
                Assert.Equal(ChannelState.Connected, Next(states));
                // The server reads nothing yet, so the big send stays on the socket while B, C, D queue.
                byte[] big = new byte[2 * 1024 * 1024];
                client.Send(big);
                client.Send(Encoding.ASCII.GetBytes("B"));
                client.Send(Encoding.ASCII.GetBytes("C"));
                client.Send(Encoding.ASCII.GetBytes("D"));

                // With room for two, B queues, then C, then D finds the queue full and B, the
                // oldest, is dropped: the server gets the big block followed by C and D.
                byte[] all = Read(server, big.Length + 2);
                Assert.Equal("CD", Encoding.ASCII.GetString(all, big.Length, 2));
            }
            client.Stop();
            listener.Stop();
        }
    }
}
