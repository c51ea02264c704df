/*
 * Describes the Average True Range indicator, type ATR, for conditions: one curve named ATR, and
 * graph identifier code ATR.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class AverageTrueRange : ConditionOfindicatorBase, IConditionOfindicator
    {
        public AverageTrueRange()
            : base(IndicatorType.ATR)
        {
            this.NamesCurves.Add("ATR");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Average True Range:", "ATR");
        }
    }
}
