/*
 * Part of an iceberg order, which adds nothing to IAlgoOrderPart's price and quantity.
 */
namespace StrategyInterface
{
    public interface IAlgoOrderIcebergPart : IAlgoOrderPart
    {

    }
}
