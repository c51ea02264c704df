/*
 * Describes the Bears Power indicator for conditions: one curve named Bears Power, and a graph
 * identifier using the code BEARS.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class BearsPower : ConditionOfindicatorBase, IConditionOfindicator
    {
        public BearsPower()
            : base(IndicatorType.BearsPower)
        {
            this.NamesCurves.Add("Bears Power");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Bears Power:", "BEARS");
        }
    }
}
