namespace StrategyInterface
{
    /// <summary>
    /// Order book (level 2 quotes).
    /// </summary>
    public interface IQuoteL2
    {
        string ClassCode { get; }
        string SecCode { get; }
        IPriceQuantity[] Bid { get; }
        IPriceQuantity[] Offer { get; }
    }
}
