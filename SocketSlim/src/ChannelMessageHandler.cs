namespace SocketSlim
{
    /// <summary>
    /// Receives one chunk read from the socket; the array holds exactly the bytes received.
    /// </summary>
    public delegate void ChannelMessageHandler<TSender>(TSender sender, byte[] message);
}
