namespace SocketSlim
{
    /// <summary>
    /// One connection of a client; its settings may be changed while it is open.
    /// </summary>
    public interface ISocketChannel
    {
        ChannelSettingsAndStats SettingsAndStats { get; }
    }
}
