using System.Net.Sockets;

namespace SocketSlim.Extensions
{
    /// <summary>
    /// ClientSocketSlim whose sockets can have Nagle's algorithm turned off (noDelay), so short
    /// requests leave at once instead of waiting to be merged.
    /// </summary>
    public class ClientSocketSlimEx : ClientSocketSlim
    {
        private readonly bool noDelay;

        public ClientSocketSlimEx(int receiveBufferSize, int sendBufferSize, bool noDelay, AddressFamily addressFamily)
            : base(receiveBufferSize, sendBufferSize, addressFamily)
        {
            this.noDelay = noDelay;
        }

        protected override Socket CreateSocket()
        {
            Socket socket = base.CreateSocket();
            socket.NoDelay = noDelay;
            return socket;
        }
    }
}
