using System;
using StrategyInterface;

namespace IxriLia.Components.AlgoOrders
{
    /// <summary>
    /// Часть алгоритмической заявки вместе с состоянием её отправки. Цена, объем и уровень
    /// правятся в таблице частей, пока часть не отправлена.
    /// </summary>
    public class AlgoOrderPart : IAlgoOrderPart, ICloneable
    {
        /// <summary>
        /// Номер части по порядку, начиная с 1
        /// </summary>
        public int Id { get; }
        public int Number => Id;
        public decimal Price { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Уровень цены для лесенки; для айсберга равен цене
        /// </summary>
        public decimal Level { get; set; }
        /// <summary>
        /// Номер транзакции; 0 пока часть не отправлена
        /// </summary>
        public long TransID { get; set; }
        /// <summary>
        /// Биржевая заявка части, когда она получена
        /// </summary>
        public IOrder Order { get; set; }
        public DateTime SendTime { get; set; }
        public DateTime CompleteTime { get; set; }

        /// <summary>
        /// Часть исполнена, когда её заявка исполнена
        /// </summary>
        public bool IsComplete => Order != null && Order.State == OrderState.Complete;
        /// <summary>
        /// Отправленную часть менять нельзя
        /// </summary>
        public bool AllowEdit => TransID == 0;

        public AlgoOrderPart(int Id, IAlgoOrderPart Part)
        {
            this.Id = Id;
            Price = Part.Price;
            Quantity = Part.Quantity;
            Level = (Part as IAlgoOrderLadderPart)?.Level ?? Part.Price;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
