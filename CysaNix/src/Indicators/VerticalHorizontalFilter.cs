using StrategyInterface;

namespace CysaNix.Indicators
{
    public class VerticalHorizontalFilter : ConditionOfindicatorBase, IConditionOfindicator
    {

        public VerticalHorizontalFilter()
            : base(IndicatorType.VHF)
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("V/H Filter");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            // "VHF" is the identifier shown on the chart.
            return new S_GraphID_TextBox(this.IndType, "Идентификатор Vertical/Horizontal Filter:", "VHF");
        }
    }
}
