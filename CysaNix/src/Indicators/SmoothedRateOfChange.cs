using StrategyInterface;

namespace CysaNix.Indicators
{
    public class SmoothedRateOfChange : ConditionOfindicatorBase, IConditionOfindicator
    {

        public SmoothedRateOfChange()
            : base(IndicatorType.SROC )
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("Smoothed Rate Of Change");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            // "SROC" is the identifier shown on the chart.
            return new S_GraphID_TextBox( IndType, "Идентификатор Smoothed ROC:", "SROC" );
        }
    }
}
