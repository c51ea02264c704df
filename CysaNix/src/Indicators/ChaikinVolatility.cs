/*
 * Describes Chaikin Volatility for conditions: one curve named Chaikin Volatility, and a graph
 * identifier using the code CHAVOL.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class ChaikinVolatility : ConditionOfindicatorBase, IConditionOfindicator
    {
        public ChaikinVolatility()
            : base(IndicatorType.ChaikinVolatility)
        {
            this.NamesCurves.Add("Chaikin Volatility");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Chaikin Volatility:", "CHAVOL");
        }
    }
}
