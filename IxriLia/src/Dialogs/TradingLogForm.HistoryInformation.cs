/*
 * Extends the account or security totals with a period date, long and short counts and the largest
 * and smallest profit. All arguments except date and the last four pass unchanged to
 * SummaryInformation, so the ratios computed there work the same for history rows.
 */
using System;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Итоги трейдов за период (день, месяц, год), закрытых в этот период
        /// </summary>
        public class HistoryInformation : SummaryInformation
        {
            public DateTime Date { get; }
            public int LongCount { get; }
            public int ShortCount { get; }
            public decimal MaxProfit { get; }
            public decimal MinProfit { get; }

            /// <summary>
            /// Parameter order differs from the base: date comes right after secCode, and longCount
            /// through minProfit come last.
            /// </summary>
            public HistoryInformation(string account, string clientCode, string secCode, DateTime date, decimal yield, decimal profit,
                decimal sumCommission, decimal tsCommission, decimal clearingCommission, decimal exchangeCommission,
                decimal tradingSystemCommission, decimal brokerCommission, int fullTrades, int trades, decimal sumVolume,
                decimal avProfit, decimal avLoss, int profitCount, int lossCount, int longCount, int shortCount,
                decimal maxProfit, decimal minProfit)
                : base(account, clientCode, secCode, yield, profit, sumCommission, tsCommission, clearingCommission, exchangeCommission,
                      tradingSystemCommission, brokerCommission, fullTrades, trades, sumVolume, avProfit, avLoss, profitCount, lossCount)
            {
                Date = date;
                LongCount = longCount;
                ShortCount = shortCount;
                MaxProfit = maxProfit;
                MinProfit = minProfit;
            }
        }
    }
}
