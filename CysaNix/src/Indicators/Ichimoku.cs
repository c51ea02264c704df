/*
 * Declares the Ichimoku indicator with five curves in a fixed order, Tenkan through Chinkou Span,
 * and a graph identifier box for the string ICHIMOKU. No conditions are defined here, and its data
 * check passes the single flag true to the base overload.
 */
using System;
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class Ichimoku : ConditionOfindicatorBase, IConditionOfindicator
    {
        public Ichimoku()
            : base(IndicatorType.Ichimoku)
        {
            NamesCurves.Add("Tenkan");
            NamesCurves.Add("Kijun");
            NamesCurves.Add("Senkou Span A");
            NamesCurves.Add("Senkou Span B");
            NamesCurves.Add("Chinkou Span");

        }


        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Ichimoku:", "ICHIMOKU");
        }

        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return base.CheckData(P, out Error, true);
        }

        #region IConditionOfindicator Members




        #endregion

    }
}
