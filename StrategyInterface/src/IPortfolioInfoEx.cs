/*
 * Portfolio info extended with ProfitLoss and RateChange, both of them decimals.
 */
namespace StrategyInterface
{
    public interface IPortfolioInfoEx : IPortfolioInfo
    {
        decimal ProfitLoss { get; }
        decimal RateChange { get; }
    }
}
