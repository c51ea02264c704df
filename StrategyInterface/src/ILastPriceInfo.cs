/*
 * Last price, bid and offer of the instrument named by its class and security code.
 */
namespace StrategyInterface
{
    public interface ILastPriceInfo
    {
        string ClassCode { get; }
        string SecCode { get; }
        decimal LastPrice { get; }
        decimal Bid { get; }
        decimal Offer { get; }
    }
}
