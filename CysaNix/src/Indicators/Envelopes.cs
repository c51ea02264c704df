/*
 * Describes the Envelopes indicator for conditions, with three curves added in the order middle,
 * upper, lower, and graph identifier code ENV.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class Envelopes : ConditionOfindicatorBase, IConditionOfindicator
    {
        public Envelopes()
            : base(IndicatorType.Envelopes)
        {
            // ATTENTION: Not change order curves
            this.NamesCurves.Add("Средняя");
            this.NamesCurves.Add("Верхняя");
            this.NamesCurves.Add("Нижняя");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Envelopes:", "ENV");
        }

        /// <summary>
        /// Passes true as the extra flag of the base CheckData overload, like ADX and Alligator;
        /// BollingerBands, with the same three curves, does not override CheckData.
        /// </summary>
        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return CheckData(P, out Error, true);
        }
    }
}
