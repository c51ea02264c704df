using System;
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class RelativeVigorIndex : ConditionOfindicatorBase, IConditionOfindicator
    {

        public RelativeVigorIndex()
            : base(IndicatorType.RVI)
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("Сигнальная");
            // Order sets the curve indexes: the signal line is 0 and RVI is 1.
            NamesCurves.Add("RVI");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            // "RVI" is the identifier shown on the chart.
            return new S_GraphID_TextBox( IndType, "Идентификатор Relative Vigor Index:", "RVI" );
        }
    }
}
