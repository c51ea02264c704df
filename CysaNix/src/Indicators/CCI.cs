/*
 * Describes the CCI indicator for conditions: one curve named CCI, and a graph identifier using
 * the code CCI.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class CCI : ConditionOfindicatorBase, IConditionOfindicator
    {
        public CCI()
            : base(IndicatorType.CCI)
        {
            this.NamesCurves.Add("CCI");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор CCI:", "CCI");
        }
    }
}
