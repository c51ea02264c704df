/*
 * Describes the AO indicator for conditions: one curve named AO, and a graph identifier using the
 * code AO.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class AO : ConditionOfindicatorBase, IConditionOfindicator
    {
        public AO()
            : base(IndicatorType.AO)
        {
            this.NamesCurves.Add("AO");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор AO:", "AO");
        }
    }
}
