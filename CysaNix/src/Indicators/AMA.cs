/*
 * Describes the adaptive moving average for conditions: one curve named Adaptive MA, and a graph
 * identifier using the code AMA.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class AMA : ConditionOfindicatorBase, IConditionOfindicator
    {
        public AMA()
            : base(IndicatorType.AMA)
        {
            this.NamesCurves.Add("Adaptive MA");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Adaptive Moving Average:", "AMA");
        }
    }
}
