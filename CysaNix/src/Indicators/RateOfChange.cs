using StrategyInterface;

namespace CysaNix.Indicators
{
    public class RateOfChange : ConditionOfindicatorBase, IConditionOfindicator
    {

        public RateOfChange()
            : base(IndicatorType.RateOfChange)
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("Rate Of Change");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            // "ROC" is the identifier shown on the chart.
            return new S_GraphID_TextBox(this.IndType, "Идентификатор Rate Of Change:", "ROC");
        }
    }
}
