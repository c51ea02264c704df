/*
 * Read-only totals for trades grouped by account or by security: yield and profit, commissions
 * split by kind, counts, volume and average profit and loss, all set once in the constructor. Two
 * values are computed on each read, a profit-to-loss ratio and the percentage split of winning and
 * losing trades; HistoryInformation reuses the class for per-period rows.
 */
namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Итоги трейдов по счету или по бумаге
        /// </summary>
        public class SummaryInformation
        {
            public string Account { get; }
            public string ClientCode { get; }
            public string SecCode { get; }
            public decimal Yield { get; }
            public decimal Profit { get; }
            /// <summary>
            /// Taken as given; it is not computed from the commission parts below.
            /// </summary>
            public decimal SumCommission { get; }
            public decimal TSCommission { get; }
            public decimal ClearingCommission { get; }
            public decimal ExchangeCommission { get; }
            public decimal TradingSystemCommission { get; }
            public decimal BrokerCommission { get; }
            /// <summary>
            /// Число трейдов
            /// </summary>
            public int FullTrades { get; }
            /// <summary>
            /// Число сделок
            /// </summary>
            public int Trades { get; }
            public decimal SumVolume { get; }
            public decimal AvProfit { get; }
            /// <summary>
            /// AvProfitAvLoss divides by -AvLoss, so AvProfit 300 and AvLoss -150 give 2; a zero
            /// AvLoss gives 0 instead of a division error.
            /// </summary>
            public decimal AvLoss { get; }
            public int ProfitCount { get; }
            public int LossCount { get; }
            /// <summary>
            /// Отношение средней прибыли к среднему убытку
            /// </summary>
            public decimal AvProfitAvLoss => AvLoss != 0 ? AvProfit / -AvLoss : 0;
            /// <summary>
            /// Percent of winning and losing trades over FullTrades, rounded to whole numbers: 7
            /// and 3 out of 10 give "70 / 30"; empty when FullTrades is 0.
            /// </summary>
            public string ProfitLossPercent => FullTrades != 0 ? string.Format("{0:F0} / {1:F0}", 100m * ProfitCount / FullTrades, 100m * LossCount / FullTrades) : string.Empty;

            public SummaryInformation(string account, string clientCode, string secCode, decimal yield, decimal profit, decimal sumCommission,
                decimal tsCommission, decimal clearingCommission, decimal exchangeCommission, decimal tradingSystemCommission,
                decimal brokerCommission, int fullTrades, int trades, decimal sumVolume, decimal avProfit, decimal avLoss,
                int profitCount, int lossCount)
            {
                Account = account;
                ClientCode = clientCode;
                SecCode = secCode;
                Yield = yield;
                Profit = profit;
                SumCommission = sumCommission;
                TSCommission = tsCommission;
                ClearingCommission = clearingCommission;
                ExchangeCommission = exchangeCommission;
                TradingSystemCommission = tradingSystemCommission;
                BrokerCommission = brokerCommission;
                FullTrades = fullTrades;
                Trades = trades;
                SumVolume = sumVolume;
                AvProfit = avProfit;
                AvLoss = avLoss;
                ProfitCount = profitCount;
                LossCount = lossCount;
            }
        }
    }
}
