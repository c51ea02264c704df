/*
 * Holds one closed position as a row for the trading log. The constructor takes the trade's
 * identity, its open and close prices and times, its commissions, and either lot sizes or a
 * combined volume, and works out the open and close volumes once. Every other figure is computed
 * on read from the stored values: duration, total volume, yield by direction, profit after
 * commissions, and price strings formatted to the stored number of decimals.
 */
using System;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Трейд: закрытая позиция от открытия до полного закрытия
        /// </summary>
        public class TradeOperation
        {
            /// <summary>
            /// Id сделки, открывшей позицию (Trade_Operation_Open_Id / Close_Id ее сделок)
            /// </summary>
            public long ID { get; set; }
            public string ACCOUNT { get; }
            public string CLIENTCODE { get; }
            public string CLASSCODE { get; }
            public string SECCODE { get; }
            public bool IS_LONG { get; }
            public string OPERATION => IS_LONG ? "Лонг" : "Шорт";
            /// <summary>
            /// Число сделок открытия и закрытия
            /// </summary>
            public int TRADES_COUNT { get; }
            public int QUANTITY { get; }
            public decimal OPEN_PRICE { get; }
            public decimal CLOSE_PRICE { get; }
            /// <summary>
            /// Decimals picks the fixed-point format: 2 gives "F2", so a price of 101.5 shows as
            /// "101.50".
            /// </summary>
            public string OPEN_PRICE_FORMAT => OPEN_PRICE.ToString("F" + Decimals);
            public string CLOSE_PRICE_FORMAT => CLOSE_PRICE.ToString("F" + Decimals);
            public DateTime OPEN_DATETIME { get; }
            public DateTime CLOSE_DATETIME { get; }
            public TimeSpan TRADE_TIME => CLOSE_DATETIME - OPEN_DATETIME;
            public decimal OPEN_VOLUME { get; }
            public decimal CLOSE_VOLUME { get; }
            public decimal SUM_VOLUME => OPEN_VOLUME + CLOSE_VOLUME;
            public decimal SUM_TSCOMMISSION { get; }
            public decimal SUM_CLEARINGCOMMISSION { get; }
            public decimal SUM_EXCHANGECOMMISSION { get; }
            public decimal SUM_TRADINGSYSTEMCOMMISSION { get; }
            public decimal BROKER_COMMISSION { get; }
            /// <summary>
            /// Only the TS and broker commissions enter this sum. The clearing, exchange and
            /// trading system amounts are stored on their own and are not added here.
            /// </summary>
            public decimal SUM_COMMISSION => SUM_TSCOMMISSION + BROKER_COMMISSION;
            /// <summary>
            /// Доход: разница объемов закрытия и открытия в сторону позиции
            /// </summary>
            public decimal YIELD => IS_LONG ? CLOSE_VOLUME - OPEN_VOLUME : OPEN_VOLUME - CLOSE_VOLUME;
            /// <summary>
            /// Прибыль: доход за вычетом комиссий
            /// </summary>
            public decimal PROFIT => YIELD - SUM_COMMISSION;
            /// <summary>
            /// Uses the same direction rule as YIELD, but per unit of price: a short opened at 105
            /// and closed at 100 gives 5.
            /// </summary>
            public decimal YIELD_IN_POINTS => IS_LONG ? CLOSE_PRICE - OPEN_PRICE : OPEN_PRICE - CLOSE_PRICE;
            public string YIELD_IN_POINTS_FORMAT => YIELD_IN_POINTS.ToString("F" + Decimals);

            /// <summary>
            /// Set only in the constructor and shared by all three formatted strings.
            /// </summary>
            private readonly int Decimals;

            /// <summary>
            /// sumVolume - объем открытия и закрытия вместе; он делится по ценам открытия и закрытия.
            /// openLot и closeLot - объем на единицу цены и лот (для ФБ), тогда объемы считаются по ним.
            /// </summary>
            public TradeOperation(string account, string clientCode, string classCode, string secCode, bool isLong, int quantity,
                DateTime openDateTime, decimal openPrice, DateTime closeDateTime, decimal closePrice, int decimals, int tradesCount,
                decimal sumVolume, decimal openLot, decimal closeLot, decimal tsCommission, decimal clearingCommission,
                decimal exchangeCommission, decimal tradingSystemCommission, decimal brokerCommission)
            {
                ACCOUNT = account;
                CLIENTCODE = clientCode;
                CLASSCODE = classCode;
                SECCODE = secCode;
                IS_LONG = isLong;
                QUANTITY = quantity;
                OPEN_DATETIME = openDateTime;
                OPEN_PRICE = openPrice;
                CLOSE_DATETIME = closeDateTime;
                CLOSE_PRICE = closePrice;
                Decimals = decimals;
                TRADES_COUNT = tradesCount;
                // When both lot values are positive, each volume is price × quantity × lot, for
                // example 100 × 2 × 10 = 2000, and sumVolume is ignored.
                if (openLot > 0 && closeLot > 0)
                {
                    OPEN_VOLUME = openPrice * quantity * openLot;
                    CLOSE_VOLUME = closePrice * quantity * closeLot;
                }
                else if (openPrice + closePrice != 0)
                {
                    // Otherwise sumVolume is split in proportion to the two prices: 410 with
                    // prices 100 and 105 gives 410 × 100 / 205 = 200 to the opening and the
                    // remaining 210 to the closing. When the prices sum to zero, neither branch
                    // runs and both volumes stay 0.
                    OPEN_VOLUME = sumVolume * openPrice / (openPrice + closePrice);
                    CLOSE_VOLUME = sumVolume - OPEN_VOLUME;
                }
                SUM_TSCOMMISSION = tsCommission;
                SUM_CLEARINGCOMMISSION = clearingCommission;
                SUM_EXCHANGECOMMISSION = exchangeCommission;
                SUM_TRADINGSYSTEMCOMMISSION = tradingSystemCommission;
                BROKER_COMMISSION = brokerCommission;
            }
        }
    }
}
