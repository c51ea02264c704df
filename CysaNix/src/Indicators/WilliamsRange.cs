/*
 * Registers Williams' % Range for condition building: one named line, an identifier textbox with
 * prefix RANGE, and the same CheckData arguments as StochasticOscillator.
 */
using System;
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class WilliamsRange : ConditionOfindicatorBase, IConditionOfindicator
    {

        public WilliamsRange()
            : base(IndicatorType.Range)
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("Williams' % Range");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox( IndType, "Идентификатор Williams' % Range:", "RANGE" );
        }

        public override bool CheckData( ConditionIndParam P, out string Error )
        {
            // The extra arguments false and true select which of the base class's checks apply to
            // this indicator.
            return base.CheckData( P, out Error, false, true );
        }
    }
}
