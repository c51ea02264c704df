using System;
using System.Net.Sockets;
using System.Threading;

using SocketSlim.ChannelWrapper;
using SocketSlim.Client;

namespace SocketSlim
{
    /// <summary>
    /// TCP client of one connection at a time. Start connects to Host:Port on a thread of its own
    /// (Connecting, then Connected or Closed); that thread then reads the socket and hands each
    /// chunk to BytesReceived, so handlers run one at a time and in order. A remote close, an error
    /// or Stop ends in Closed. StateChanged is raised for every change.
    /// </summary>
    public class ClientSocketSlim
    {
        private readonly int receiveBufferSize;
        private readonly int sendBufferSize;
        private readonly AddressFamily addressFamily;

        private readonly object stateLock = new object();
        // Read without the lock: StateChanged handlers read the State of other clients.
        private volatile ChannelState state = ChannelState.Closed;
        private volatile SocketChannel channel;
        private Socket socket;

        public string Host { get; set; }
        /// <summary>
        /// Read at each Start, so a change takes effect at the next Start.
        /// </summary>
        public int Port { get; set; }
        public ChannelState State { get { return state; } }

        /// <summary>
        /// Raised once the socket is connected, before State becomes Connected, so the channel's
        /// settings can be set before anything is sent.
        /// </summary>
        public event EventHandler<ChannelEventArgs> Connected;
        public event ChannelMessageHandler<ClientSocketSlim> BytesReceived;
        public event EventHandler<StateChangedEventArgs<ChannelState>> StateChanged;
        /// <summary>
        /// Socket errors (a refused connect too) and exceptions thrown by handlers.
        /// </summary>
        public event EventHandler<ExceptionEventArgs> Error;

        public ClientSocketSlim(int receiveBufferSize, int sendBufferSize, AddressFamily addressFamily)
        {
            this.receiveBufferSize = receiveBufferSize;
            this.sendBufferSize = sendBufferSize;
            this.addressFamily = addressFamily;
        }

        protected virtual Socket CreateSocket()
        {
            return new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp) { ReceiveBufferSize = receiveBufferSize, SendBufferSize = sendBufferSize };
        }

        /// <summary>
        /// Does nothing unless Closed.
        /// </summary>
        public void Start()
        {
            Socket s;
            lock (stateLock)
            {
                if (state != ChannelState.Closed) { return; }
                s = socket = CreateSocket();
                SetState(ChannelState.Connecting);
            }
            string host = Host;
            int port = Port;
            new Thread(() => Run(s, host, port)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Goes Closing and closes the socket; the connection's thread then sets Closed.
        /// </summary>
        public void Stop()
        {
            lock (stateLock)
            {
                if (state == ChannelState.Closed || state == ChannelState.Closing) { return; }
                SetState(ChannelState.Closing);
                if (channel != null) { channel.Close(); } else { socket.Close(); }
            }
        }

        /// <summary>
        /// Queues the bytes on the connected channel.
        /// </summary>
        public void Send(byte[] message)
        {
            SocketChannel ch = channel;
            if (ch == null) { throw new InvalidOperationException("The socket is not connected"); }
            ch.Send(message);
        }

        private void Run(Socket s, string host, int port)
        {
            SocketChannel ch = null;
            try
            {
                s.Connect(host, port);
                ch = new SocketChannel(s, OnError);
                try { Connected?.Invoke(this, new ChannelEventArgs(ch)); }
                catch (Exception e) { OnError(e); }
                lock (stateLock)
                {
                    if (state != ChannelState.Connecting) { return; }
                    channel = ch;
                    SetState(ChannelState.Connected);
                }

                byte[] buffer = new byte[receiveBufferSize];
                int count;
                while ((count = s.Receive(buffer)) > 0)
                {
                    byte[] message = new byte[count];
                    Buffer.BlockCopy(buffer, 0, message, 0, count);
                    try { BytesReceived?.Invoke(this, message); }
                    catch (Exception e) { OnError(e); }
                }
            }
            // Errors caused by Stop closing the socket are expected.
            catch (Exception e) { if (state != ChannelState.Closing) { OnError(e); } }
            finally
            {
                lock (stateLock)
                {
                    channel = null;
                    socket = null;
                    if (ch != null) { ch.Close(); } else { s.Close(); }
                    SetState(ChannelState.Closed);
                }
            }
        }

        private void SetState(ChannelState newState)
        {
            ChannelState oldState = state;
            state = newState;
            try { StateChanged?.Invoke(this, new StateChangedEventArgs<ChannelState>(oldState, newState)); }
            catch (Exception e) { OnError(e); }
        }

        private void OnError(Exception e)
        {
            Error?.Invoke(this, new ExceptionEventArgs(e));
        }
    }
}
