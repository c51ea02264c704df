/*
 * Condition 6: a crossing test that reads two samples per indicator, at the configured candle
 * index and at the one after it.
 */
using CysaNix.Config;
using StrategyInterface;

namespace CysaNix
{
    public class CrossCond_6 : IndCrossCondition
    {
        public CrossCond_6(CrossParams P) : base(P)
        {
            ID = 6;
            Name = "«Индикатор 1» пересекает «Индикатор 2» снизу вверх";
            TreeNodeName = string.Format("{{INDICATOR_TYPE_CANDLE_1}}{0} пересекает {{INDICATOR_TYPE_CANDLE_2}}{1} снизу вверх", Mod1Format(), Mod2Format());
            Description = "Indicator1[ i ] > Indicator2[ j ] 'И' Indicator1[ i+1 ] < Indicator2[ j+1 ]";
        }

        protected override bool GetResult(ConditionIndCrossParam P)
        {
            // Needs indicator 1 above at the configured index and below at index + 1; equality at
            // index + 1 fails, unlike condition 8.
            return Mod1(P.IND1[Candle1Index][Curve1Index]) > Mod2(P.IND2[Candle2Index][Curve2Index]) && Mod1(P.IND1[Candle1Index + 1][Curve1Index]) < Mod2(P.IND2[Candle2Index + 1][Curve2Index]);
        }
    }
}
