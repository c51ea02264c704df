namespace StrategyInterface
{
    /// <summary>
    /// Trade direction. The values are stored in the trades table (type 0 = buy, 1 = sell).
    /// </summary>
    public enum Operation
    {
        Buy = 0,
        Sell = 1
    }
}
