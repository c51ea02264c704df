namespace StrategyInterface
{
    /// <summary>
    /// Kind of an algorithmic order (index of the algo type combo box).
    /// </summary>
    public enum AlgoOrderType
    {
        Iceberg = 0,
        Ladder = 1
    }
}
