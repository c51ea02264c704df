namespace StrategyInterface
{
    /// <summary>
    /// Unit of the order quantity setting (stored as 0/1).
    /// </summary>
    public enum QuantityType
    {
        Contracts = 0,
        Money = 1
    }
}
