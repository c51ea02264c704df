/*
 * Describes the Chaikin Oscillator for conditions: one curve named Chaikin Oscillator, and a graph
 * identifier using the code CHAOS.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class ChaikinOscillator : ConditionOfindicatorBase, IConditionOfindicator
    {
        public ChaikinOscillator()
            : base(IndicatorType.ChaikinOscillator)
        {
            this.NamesCurves.Add("Chaikin Oscillator");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Chaikin Oscillator:", "CHAOS");
        }
    }
}
