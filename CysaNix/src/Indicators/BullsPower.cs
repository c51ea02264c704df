/*
 * Describes the Bulls Power indicator for conditions: one curve named Bulls Power, and a graph
 * identifier using the code BULLS.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class BullsPower : ConditionOfindicatorBase, IConditionOfindicator
    {
        public BullsPower()
            : base(IndicatorType.BullsPower)
        {
            this.NamesCurves.Add("Bulls Power");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Bulls Power:", "BULLS");
        }
    }
}
