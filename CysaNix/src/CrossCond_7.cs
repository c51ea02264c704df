/*
 * Condition 7: the mirror of condition 6, reading each indicator at its configured candle index
 * and at the next index.
 */
using StrategyInterface;
using CysaNix.Config;

namespace CysaNix
{
    public class CrossCond_7 : IndCrossCondition
    {
        public CrossCond_7(CrossParams P) : base(P)
        {
            ID = 7;
            Name = "«Индикатор 1» пересекает «Индикатор 2» сверху вниз";
            TreeNodeName = string.Format("{{INDICATOR_TYPE_CANDLE_1}}{0} пересекает {{INDICATOR_TYPE_CANDLE_2}}{1} сверху вниз", Mod1Format(), Mod2Format());
            Description = "Indicator1[ i ] < Indicator2[ j ] 'И' Indicator1[ i+1 ] > Indicator2[ j+1 ]";
        }

        protected override bool GetResult(ConditionIndCrossParam P)
        {
            // Needs indicator 1 below at the configured index and above at index + 1; index + 1
            // must fall inside both arrays or indexing throws.
            return Mod1(P.IND1[Candle1Index][Curve1Index]) < Mod2(P.IND2[Candle2Index][Curve2Index]) && Mod1(P.IND1[Candle1Index + 1][Curve1Index]) > Mod2(P.IND2[Candle2Index + 1][Curve2Index]);
        }
    }
}
