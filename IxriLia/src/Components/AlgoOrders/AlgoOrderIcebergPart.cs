/*
 * Immutable price and quantity of one iceberg order part; it has no level, so an AlgoOrderPart
 * built from it takes the price as its Level.
 */
using StrategyInterface;

namespace IxriLia.Components.AlgoOrders
{
    /// <summary>
    /// Часть айсберг заявки: цена и объем
    /// </summary>
    public class AlgoOrderIcebergPart : IAlgoOrderIcebergPart
    {
        public decimal Price { get; }
        public int Quantity { get; }

        public AlgoOrderIcebergPart(decimal Price, int Quantity)
        {
            this.Price = Price;
            this.Quantity = Quantity;
        }
    }
}
