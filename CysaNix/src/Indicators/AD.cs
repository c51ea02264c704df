/*
 * Describes the A/D indicator for conditions: one curve named A/D, and a graph identifier using
 * the code AD.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class AD : ConditionOfindicatorBase, IConditionOfindicator
    {
        public AD()
            : base(IndicatorType.AD)
        {
            this.NamesCurves.Add("A/D");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор A/D:", "AD");
        }
    }
}
