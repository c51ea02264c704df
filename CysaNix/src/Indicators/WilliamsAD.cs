using StrategyInterface;

namespace CysaNix.Indicators
{
    public class WilliamsAD : ConditionOfindicatorBase, IConditionOfindicator
    {
        public WilliamsAD()
            : base(IndicatorType.WAD )
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("Williams A/D");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox( IndType, "Идентификатор Williams A/D:", "WAD" );
        }
    }
}
