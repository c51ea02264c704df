namespace StrategyInterface
{
    /// <summary>
    /// How the lots of the next ladder part change.
    /// </summary>
    public enum LadderLotsMultiplierType
    {
        Proportion,
        AdditiveTheDifference,
        SubtractiveTheDifference
    }
}
