/*
 * Money limit exposing only WAPositionPrice, a decimal.
 */
namespace StrategyInterface
{
    public interface IMoneyLimit
    {
        decimal WAPositionPrice { get; }
    }
}
