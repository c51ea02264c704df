/*
 * Provides a helper that looks up the candle at a given time of day on the server's current date,
 * plus a small pair of a date and a decimal value that can only be set through its constructor.
 */
using System;
using System.Linq;
using StrategyInterface;


namespace CysaNix.Indicators
{
    static class IndicatorsHelper
    {
        /// <summary>
        /// Requests candles for P.IndicatorID over the single instant formed by today's server date
        /// plus candleTime, for example today at 14:30. It returns the last candle whose time of
        /// day equals candleTime, or null when Error is not empty or nothing matches.
        /// </summary>
        internal static ICandleInfo getCandleByTime(ConditionIndParam P, TimeSpan candleTime)
        {

            DateTime date = P.Data.getServerTime().Date.Add(candleTime);
            string Error = string.Empty;

            ICandleInfo[] candles = P.Data.getPriceCandles(P.IndicatorID, date, date, out Error);

            if (Error == string.Empty)
            {
                ICandleInfo candle = candles.Where(a => a.DateTime.TimeOfDay == candleTime).LastOrDefault();
                if (candle != null)
                {
                    return candle;
                }
            }
            return null;
        }




    }


    class PointPair
    {
        public DateTime Date { get; private set; }
        public decimal Value { get; private set; }
        public PointPair(DateTime Date, decimal Value)
        {
            this.Date = Date;
            this.Value = Value;
        }

    }
}
