/*
 * Describes the ADX indicator for conditions, with three curves added in the order ADX, +DI, -DI,
 * and graph identifier code ADX.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class ADX : ConditionOfindicatorBase, IConditionOfindicator
    {
        public ADX()
            : base(IndicatorType.ADX)
        {
            this.NamesCurves.Add("ADX");
            this.NamesCurves.Add("+DI");
            this.NamesCurves.Add("-DI");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор ADX:", "ADX");
        }

        /// <summary>
        /// Passes true as the extra flag of the base CheckData overload, as Alligator and Envelopes
        /// do.
        /// </summary>
        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return CheckData(P, out Error, true);
        }
    }
}
