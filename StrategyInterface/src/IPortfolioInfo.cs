/*
 * Empty base type; IPortfolioInfoEx adds ProfitLoss and RateChange to it.
 */
namespace StrategyInterface
{
    public interface IPortfolioInfo
    {

    }
}
