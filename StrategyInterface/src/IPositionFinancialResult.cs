/*
 * Result of a position in currency, in percent and in ticks.
 */
namespace StrategyInterface
{
    public interface IPositionFinancialResult
    {
        decimal Currency { get; }
        decimal Percent { get; }
        decimal Ticks { get; }
    }
}
