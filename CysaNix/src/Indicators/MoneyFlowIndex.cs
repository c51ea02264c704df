/*
 * Declares the Money Flow Index indicator with one curve and a graph identifier box for the string
 * MFI. Its data check passes the flags false and true to the base overload, the same pair Fractals
 * uses.
 */
using System;
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class MoneyFlowIndex : ConditionOfindicatorBase, IConditionOfindicator
    {
        public MoneyFlowIndex()
            : base(IndicatorType.MFI)
        {
            NamesCurves.Add("Money Flow Index");

        }


        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Money Flow Index:", "MFI");
        }

        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return base.CheckData(P, out Error, false, true);
        }
        #region IConditionOfindicator Members




        #endregion

    }
}
