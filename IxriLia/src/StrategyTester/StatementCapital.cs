using StrategyInterface;
using System;

namespace IxriLia.StrategyTester
{
    /// <summary>Капитал по времени</summary>
    public struct StatementCapital
    {
        /// <summary>Дата и время</summary>
        public DateTime Date { get; set; }
        /// <summary>Капитал</summary>
        public decimal Balance { get; set; }
        /// <summary>Создает новый экземпляр структуры</summary>
        /// <param name="Date">Дата и время</param>
        /// <param name="Balance">Капитал</param>
        public StatementCapital(DateTime Date, decimal Balance)
            : this()
        {
            // The constructor chains to this() because a struct's auto-properties must be assigned
            // before they can be set.
            this.Date = Date;
            this.Balance = Balance;
        }
    }
}
