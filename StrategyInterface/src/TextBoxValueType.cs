namespace StrategyInterface
{
    /// <summary>
    /// Value check of a strategy text box; String means no check.
    /// </summary>
    public enum TextBoxValueType
    {
        String,
        Decimal,
        Double,
        Integer
    }
}
