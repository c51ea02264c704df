/*
 * Immutable snapshot of one open position: where it is held, its remaining quantity, opening
 * price, date and volume, its commission parts, and the trades it was built from. Two members are
 * computed for display: the price formatted to the instrument's number of decimals and a
 * long/short label.
 */
using System;
using System.Collections.Generic;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Открытая позиция и сделки, из которых она набрана
        /// </summary>
        public class OpenPositions
        {
            /// <summary>
            /// The list passed in is stored by reference, not copied.
            /// </summary>
            public List<dbTrade> Trades { get; }
            public string Account { get; }
            public string ClientCode { get; }
            public string ClassCode { get; }
            public string SecCode { get; }
            /// <summary>
            /// Остаток позиции: больше нуля - длинная, меньше - короткая
            /// </summary>
            public int Quantity { get; }
            public decimal OpenPrice { get; }
            /// <summary>
            /// Uses the current culture; with Decimals 2 an OpenPrice of 123.456 shows as "123.46".
            /// </summary>
            public string OpenPrice_Format => OpenPrice.ToString("F" + Decimals);
            public DateTime OpenDate { get; }
            public decimal Volume { get; }
            /// <summary>
            /// Stored separately from the sign of Quantity; Operation reads only this flag.
            /// </summary>
            public bool IsLong { get; }
            public string Operation => IsLong ? "Лонг" : "Шорт";
            public decimal TSCOMMISSION { get; }
            public decimal CLEARINGCOMMISSION { get; }
            public decimal EXCHANGECOMMISSION { get; }
            public decimal TRADINGSYSTEMCOMMISSION { get; }
            public decimal BROKER_COMMISSION { get; }
            /// <summary>
            /// Adds only the TS and broker parts; the clearing, exchange and trading-system
            /// commissions are kept but not summed here.
            /// </summary>
            public decimal SUM_COMMISSION => TSCOMMISSION + BROKER_COMMISSION;

            /// <summary>
            /// Digits after the decimal point, used only by OpenPrice_Format.
            /// </summary>
            private readonly int Decimals;

            public OpenPositions(List<dbTrade> trades, string account, string clientCode, string classCode, string secCode, int quantity,
                decimal openPrice, DateTime openDate, decimal volume, bool isLong, int decimals, decimal tsCommission,
                decimal clearingCommission, decimal exchangeCommission, decimal tradingSystemCommission, decimal brokerCommission)
            {
                Trades = trades;
                Account = account;
                ClientCode = clientCode;
                ClassCode = classCode;
                SecCode = secCode;
                Quantity = quantity;
                OpenPrice = openPrice;
                OpenDate = openDate;
                Volume = volume;
                IsLong = isLong;
                Decimals = decimals;
                TSCOMMISSION = tsCommission;
                CLEARINGCOMMISSION = clearingCommission;
                EXCHANGECOMMISSION = exchangeCommission;
                TRADINGSYSTEMCOMMISSION = tradingSystemCommission;
                BROKER_COMMISSION = brokerCommission;
            }
        }
    }
}
