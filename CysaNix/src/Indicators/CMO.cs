/*
 * Describes the CMO indicator for conditions: one curve named CMO, and a graph identifier using
 * the code CMO.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class CMO : ConditionOfindicatorBase, IConditionOfindicator
    {
        public CMO()
            : base(IndicatorType.CMO)
        {
            this.NamesCurves.Add("CMO");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор CMO:", "CMO");
        }

        /// <summary>
        /// Passes false then true as two extra flags of the base CheckData overload, unlike ADX,
        /// Alligator and Envelopes, which pass a single true.
        /// </summary>
        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return CheckData(P, out Error, false, true);
        }
    }
}
