namespace StrategyInterface
{
    /// <summary>
    /// Exchange (market) of an instrument, derived from its class code.
    /// </summary>
    public enum ExchangeType
    {
        UNKNOWN,
        MICEX,
        FORTS,
        FORTS_CURRENCY,
        SPBXM,
        TQOB,
        SPBBondEquity,
        Mfd,
        UX,
        MMA,
        SMART
    }
}
