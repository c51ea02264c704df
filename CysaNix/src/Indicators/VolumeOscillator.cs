using StrategyInterface;

namespace CysaNix.Indicators
{
    public class VolumeOscillator : ConditionOfindicatorBase, IConditionOfindicator
    {
        public VolumeOscillator()
            : base(IndicatorType.VO )
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("Volume Oscillator");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox( IndType, "Идентификатор Volume Oscillator:", "VO" );
        }
    }
}
