/*
 * Describes the AC indicator for conditions: one curve named AC, and a graph identifier using the
 * code AC.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class AC : ConditionOfindicatorBase, IConditionOfindicator
    {
        public AC()
            : base(IndicatorType.AC)
        {
            this.NamesCurves.Add("AC");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор AC:", "AC");
        }
    }
}
