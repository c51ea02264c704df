namespace StrategyInterface
{
    /// <summary>
    /// How the parts of a ladder order are placed.
    /// </summary>
    public enum LadderDirection
    {
        Simultaneously,
        Sequentially,
        Increasing
    }
}
