/*
 * Depo limit passed to IStrategy.OnDepoLimit, exposing only AwgPositionPrice.
 */
namespace StrategyInterface
{
    public interface IDepoLimit
    {
        decimal AwgPositionPrice { get; }
    }
}
