using StrategyInterface;

namespace IxriLia.Components.AlgoOrders
{
    /// <summary>
    /// Часть лесенки заявок: цена заявки, объем и уровень цены, при достижении которого заявка
    /// выставляется
    /// </summary>
    public class AlgoOrderLadderPart : IAlgoOrderLadderPart
    {
        public decimal Price { get; }
        public int Quantity { get; }
        public decimal Level { get; }

        public AlgoOrderLadderPart(decimal Price, int Quantity, decimal Level)
        {
            this.Price = Price;
            this.Quantity = Quantity;
            this.Level = Level;
        }
    }
}
