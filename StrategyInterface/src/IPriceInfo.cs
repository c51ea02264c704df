/*
 * Price snapshot returned by IDataHelper.getPrices: the last, open, previous, max and min prices,
 * plus bid and offer.
 */
namespace StrategyInterface
{
    public interface IPriceInfo
    {
        decimal LastPrice { get; }
        decimal Open { get; }
        decimal PrevPrice { get; }
        decimal PriceMax { get; }
        decimal PriceMin { get; }
        decimal Bid { get; }
        decimal Offer { get; }
    }
}
