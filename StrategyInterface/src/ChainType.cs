namespace StrategyInterface
{
    /// <summary>
    /// Kind of a transaction chain.
    /// </summary>
    public enum ChainType
    {
        NewOrder,
        NewStopOrder,
        KillOrder,
        KillStopOrder
    }
}
