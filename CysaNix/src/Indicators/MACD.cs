/*
 * Declares the MACD indicator with two curves, the moving average at 0 and the signal line at 1,
 * and an identifier box for MACD; it keeps the base CheckData.
 */
using StrategyInterface;


namespace CysaNix.Indicators
{
    public class MACD : ConditionOfindicatorBase, IConditionOfindicator
    {
        public MACD()
            : base(IndicatorType.MACD)
        {
            NamesCurves.Add("Скользящая средняя");
            NamesCurves.Add("Сигнальная");

        }


        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор MACD:", "MACD");
        }
    }
}
