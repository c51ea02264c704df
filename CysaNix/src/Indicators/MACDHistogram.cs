/*
 * Declares the MACD Histogram indicator with a single curve and a graph identifier box for the
 * string MACDHis. It does not override CheckData, so the base check applies.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class MACDHistogram : ConditionOfindicatorBase, IConditionOfindicator
    {
        public MACDHistogram()
            : base(IndicatorType.MACDHistogram)
        {
            NamesCurves.Add("MACD Histogram");

        }


        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор MACD Histogram:", "MACDHis");
        }

        #region IConditionOfindicator Members




        #endregion

    }
}
