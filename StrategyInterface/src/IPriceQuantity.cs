/*
 * One order book level, holding a price and the quantity at it, as used in IQuoteL2.Bid and Offer.
 */
namespace StrategyInterface
{
    public interface IPriceQuantity
    {
        decimal Price { get; }
        int Quantity { get; }
    }
}
