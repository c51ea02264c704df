/*
 * Empty type for the holding passed to IStrategy.OnFuturesClientHolding.
 */
namespace StrategyInterface
{
    public interface IFuturesClientHolding
    {

    }
}
