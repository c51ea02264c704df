/*
 * Carries the channel of a new connection to ClientSocketSlim's Connected handlers.
 */
using System;

namespace SocketSlim
{
    public class ChannelEventArgs : EventArgs
    {
        public ISocketChannel Channel { get; }

        public ChannelEventArgs(ISocketChannel channel)
        {
            Channel = channel;
        }
    }
}
