namespace SocketSlim
{
    /// <summary>
    /// State of a client channel. The values equal Connector.ConnectorState's (Disconnected=0,
    /// Disconnecting=1, Connecting=2, Connected=3), because QLuaService casts one to the other.
    /// </summary>
    public enum ChannelState
    {
        Closed = 0,
        Closing = 1,
        Connecting = 2,
        Connected = 3,
    }
}
