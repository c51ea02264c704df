/*
 * Describes Bollinger Bands for conditions, with three curves added in the order middle, upper,
 * lower, and graph identifier code BB; unlike Envelopes, it does not override CheckData.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class BollingerBands : ConditionOfindicatorBase, IConditionOfindicator
    {
        public BollingerBands()
            : base(IndicatorType.BollingerBands)
        {
            // ATTENTION: Not change order curves
            this.NamesCurves.Add("Средняя");
            this.NamesCurves.Add("Верхняя");
            this.NamesCurves.Add("Нижняя");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор BollingerBands:", "BB");
        }
    }
}
