namespace StrategyInterface
{
    /// <summary>
    /// Unit of an algo order step: price points or percent.
    /// </summary>
    public enum AlgoOrderUnit
    {
        Price,
        Percent
    }
}
