using System;
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class RelativeStrengthIndex : ConditionOfindicatorBase, IConditionOfindicator
    {

        public RelativeStrengthIndex()
            : base(IndicatorType.RSI)
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("RSI");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            // "RSI" is the identifier shown on the chart.
            return new S_GraphID_TextBox( IndType, "Идентификатор Relative Strength Index:", "RSI" );
        }
    }
}
