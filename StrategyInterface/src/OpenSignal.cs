namespace StrategyInterface
{
    /// <summary>
    /// Opening part of a strategy signal.
    /// </summary>
    public enum OpenSignal
    {
        Empty,
        Buy,
        Sell
    }
}
