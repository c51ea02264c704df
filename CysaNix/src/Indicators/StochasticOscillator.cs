/*
 * Registers the stochastic indicator for condition building: two named lines, Stochastic then the
 * smoothed line, an identifier textbox with prefix STOC, and validation through the base
 * CheckData.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class StochasticOscillator : ConditionOfindicatorBase, IConditionOfindicator
    {

        public StochasticOscillator()
            : base(IndicatorType.Stochastic)
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("Stochastic");
            NamesCurves.Add("Сглаженная");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox( IndType, "Идентификатор Stochastic Oscillator:", "STOC" );
        }

        public override bool CheckData( ConditionIndParam P, out string Error )
        {
            // Uses the base overload with false and true, as WilliamsRange does, whereas
            // PriceChannel passes only true.
            return base.CheckData( P, out Error, false, true );
        }
    }
}
