/*
 * Supplies last-price data for one security in the strategy tester, deriving the bid and offer one
 * step below and above the last price.
 */
using StrategyInterface;

namespace IxriLia.StrategyTester
{
    public struct LastPriceInfo : ILastPriceInfo
    {
        public string ClassCode { get; }

        public string SecCode { get; }

        public decimal LastPrice { get; }

        public decimal Bid { get; }

        public decimal Offer { get; }

        public LastPriceInfo(string ClassCode, string SecCode, decimal LastPrice, decimal StepPrice)
        {
            this.ClassCode = ClassCode;
            this.SecCode = SecCode;
            this.LastPrice = LastPrice;
            // For example, LastPrice 100.5 with StepPrice 0.5 gives Bid 100.0 and Offer 101.0.
            Bid = LastPrice - StepPrice;
            this.Offer = LastPrice + StepPrice;
        }
    }
}
