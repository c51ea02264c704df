/*
 * Financial result of an account, given in currency and in percent.
 */
namespace StrategyInterface
{
    public interface IAccountFinancialResult
    {
        decimal Currency { get; }
        decimal Percent { get; }
    }
}
