namespace StrategyInterface
{
    /// <summary>
    /// Closing part of a strategy signal: which positions to close.
    /// </summary>
    public enum CloseSignal
    {
        None,
        Long,
        Short,
        Both
    }
}
