using StrategyInterface;

namespace IxriLia.Connector.DataStructures
{
    /// <summary>
    /// Количество лотов, доступное к покупке/продаже, и комиссия за него
    /// </summary>
    public class MaxBuySell : IMaxBuySell
    {
        public int Quantity { get; }
        public decimal Commission { get; }

        public MaxBuySell(int quantity, decimal commission)
        {
            Quantity = quantity;
            Commission = commission;
        }
    }
}
