using StrategyInterface;

namespace CysaNix.Indicators
{
    public class TRIX : ConditionOfindicatorBase, IConditionOfindicator
    {

        public TRIX()
            : base(IndicatorType.TRIX)
        {
            // Настраиваем количество линий индикатора
            NamesCurves.Add("TRIX");
        }

        // Обязательный метод который отдает информацю о идентификаторе индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(this.IndType, "Идентификатор TRIX:", "TRIX");
        }
    }
}
