using StrategyInterface;

namespace CysaNix.Indicators
{
    public class StandardDeviation : ConditionOfindicatorBase, IConditionOfindicator
    {

        public StandardDeviation()
            : base(IndicatorType.SD )
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("Standard Deviation");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            // "SD" is the identifier shown on the chart.
            return new S_GraphID_TextBox( IndType, "Идентификатор Standard Deviation:", "SD" );
        }
    }
}
