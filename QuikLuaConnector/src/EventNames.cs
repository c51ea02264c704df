namespace QuikLuaConnector
{
    /// <summary>
    /// Callback names the bridge sends in "func"; they are read by name, ignoring case, and an
    /// unknown name fails the whole message.
    /// </summary>
    public enum EventNames
    {
        OnAllTrade,
        OnCleanUp,
        OnClose,
        OnConnected,
        OnDataSource,
        OnDepoLimit,
        OnDepoLimitDelete,
        OnDisconnected,
        OnFirm,
        OnFuturesClientHolding,
        OnFuturesLimitChange,
        OnFuturesLimitDelete,
        OnMoneyLimit,
        OnMoneyLimitDelete,
        OnOrder,
        OnParam,
        OnQuote,
        OnStop,
        OnStopOrder,
        OnTrade,
        OnTransReply
    }
}
