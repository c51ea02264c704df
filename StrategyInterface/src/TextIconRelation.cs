namespace StrategyInterface
{
    /// <summary>
    /// Position of a button icon relative to its text.
    /// </summary>
    public enum TextIconRelation
    {
        ImageBeforeText,
        TextBeforeImage,
        AboveText
    }
}
