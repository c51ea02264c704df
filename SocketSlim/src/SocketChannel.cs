using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace SocketSlim.ChannelWrapper
{
    /// <summary>
    /// Wraps a connected socket for sending: one send is written to the socket at a time on a
    /// pool thread, the others wait in the outgoing queue, bounded by SettingsAndStats.
    /// </summary>
    public class SocketChannel : ISocketChannel
    {
        private readonly Socket socket;
        private readonly Action<Exception> error;
        private readonly Queue<byte[]> outgoing = new Queue<byte[]>();
        private bool sending;
        private volatile bool closed;

        public ChannelSettingsAndStats SettingsAndStats { get; } = new ChannelSettingsAndStats();

        /// <summary>
        /// Send failures go to error, unless the channel has been closed.
        /// </summary>
        public SocketChannel(Socket socket, Action<Exception> error)
        {
            this.socket = socket;
            this.error = error;
        }

        public void Send(byte[] message)
        {
            lock (outgoing)
            {
                if (closed) { return; }
                if (sending)
                {
                    if (outgoing.Count >= SettingsAndStats.MaxOutgoingQueueLength &&
                        SettingsAndStats.OutgoingQueueOverflowBehavior == OutgoingQueueOverflowBehavior.DiscardOldValueAndQueueNewValue)
                    {
                        outgoing.Dequeue();
                    }
                    outgoing.Enqueue(message);
                    return;
                }
                sending = true;
            }
            ThreadPool.QueueUserWorkItem(_ => SendLoop(message));
        }

        private void SendLoop(byte[] message)
        {
            try
            {
                while (true)
                {
                    int sent = 0;
                    while (sent < message.Length) { sent += socket.Send(message, sent, message.Length - sent, SocketFlags.None); }
                    lock (outgoing)
                    {
                        if (outgoing.Count == 0) { sending = false; return; }
                        message = outgoing.Dequeue();
                    }
                }
            }
            catch (Exception e)
            {
                lock (outgoing) { outgoing.Clear(); sending = false; }
                if (!closed) { error(e); }
            }
        }

        /// <summary>
        /// Drops the waiting sends and closes the socket; a receive blocked on it returns.
        /// </summary>
        public void Close()
        {
            lock (outgoing)
            {
                if (closed) { return; }
                closed = true;
                outgoing.Clear();
            }
            try { socket.Shutdown(SocketShutdown.Both); } catch (SocketException) { }
            socket.Close();
        }
    }
}
