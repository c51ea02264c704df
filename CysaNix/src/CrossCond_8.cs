/*
 * Condition 8: like condition 6, but the sample at index + 1 may also touch indicator 2 rather
 * than lie strictly below it.
 */
using CysaNix.Config;
using StrategyInterface;

namespace CysaNix
{
    public class CrossCond_8 : IndCrossCondition
    {
        public CrossCond_8(CrossParams P) : base(P)
        {
            ID = 8;
            Name = "«Индикатор 1» пересекает или касается «Индикатора 2» снизу вверх";
            TreeNodeName = string.Format("{{INDICATOR_TYPE_CANDLE_1}}{0} пересекает или касается {{INDICATOR_TYPE_CANDLE_2}}{1} снизу вверх", Mod1Format(), Mod2Format());
            Description = "Indicator1[ i ] > Indicator2[ j ] 'И' Indicator1[ i+1 ] <= Indicator2[ j+1 ]";
        }

        protected override bool GetResult(ConditionIndCrossParam P)
        {
            // Example: values 12 vs 10 at the index and 10 vs 10 at index + 1 pass here but fail
            // condition 6.
            return Mod1(P.IND1[Candle1Index][Curve1Index]) > Mod2(P.IND2[Candle2Index][Curve2Index]) && Mod1(P.IND1[Candle1Index + 1][Curve1Index]) <= Mod2(P.IND2[Candle2Index + 1][Curve2Index]);
        }
    }
}
