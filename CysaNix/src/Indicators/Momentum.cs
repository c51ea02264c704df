/*
 * Declares the Momentum indicator with one curve and a graph identifier box for the string
 * MOMENTUM. Its data check passes the single flag true to the base overload, as Ichimoku does.
 */
using StrategyInterface;


namespace CysaNix.Indicators
{
    public class Momentum : ConditionOfindicatorBase, IConditionOfindicator
    {
        public Momentum()
            : base(IndicatorType.Momentum)
        {
            NamesCurves.Add("Momentum");

        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Momentum:", "MOMENTUM");
        }

        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return base.CheckData(P, out Error, true);
        }


        #region IConditionOfindicator Members




        #endregion

    }
}
