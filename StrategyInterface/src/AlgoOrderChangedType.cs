namespace StrategyInterface
{
    /// <summary>
    /// What happened to an algorithmic order.
    /// </summary>
    public enum AlgoOrderChangedType
    {
        Created,
        Transaction,
        Replaced,
        Killed,
        Complete
    }
}
