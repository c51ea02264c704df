/*
 * Price and quantity shared by the parts of iceberg and ladder orders.
 */
namespace StrategyInterface
{
    public interface IAlgoOrderPart
    {
        decimal Price { get; }
        int Quantity { get; }
    }
}
