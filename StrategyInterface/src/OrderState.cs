namespace StrategyInterface
{
    /// <summary>
    /// State of an order, stop order or algo order.
    /// </summary>
    public enum OrderState
    {
        Active,
        Complete,
        Killed,
        Rejected,
        Unknown
    }
}
