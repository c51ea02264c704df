/*
 * Describes the Alligator indicator for conditions, with three curves added in the order lips,
 * jaw, teeth, and graph identifier code ALLIGATOR.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class Alligator : ConditionOfindicatorBase, IConditionOfindicator
    {
        public Alligator()
            : base(IndicatorType.Alligator)
        {
            // ATTENTION: Not change order curves
            this.NamesCurves.Add("Губы");
            this.NamesCurves.Add("Челюсть");
            this.NamesCurves.Add("Зубы");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Alligator:", "ALLIGATOR");
        }

        /// <summary>
        /// Passes true as the extra flag of the base CheckData overload, as ADX and Envelopes do.
        /// </summary>
        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return CheckData(P, out Error, true);
        }
    }
}
