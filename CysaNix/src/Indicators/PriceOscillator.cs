using StrategyInterface;

namespace CysaNix.Indicators
{
    public class PriceOscillator : ConditionOfindicatorBase, IConditionOfindicator
    {

        public PriceOscillator()
            : base(IndicatorType.PriceOscillator)
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("Price Oscillator");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            // "PROS" is the identifier shown on the chart for this indicator.
            return new S_GraphID_TextBox(this.IndType, "Идентификатор Price Oscillator:", "PROS");
        }
    }
}
