/*
 * Condition 9: like condition 7, but the sample at index + 1 may equal indicator 2 instead of
 * lying strictly above it.
 */
using StrategyInterface;
using CysaNix.Config;

namespace CysaNix
{
    public class CrossCond_9 : IndCrossCondition
    {
        public CrossCond_9(CrossParams P) : base(P)
        {
            ID = 9;
            Name = "«Индикатор 1» пересекает или касается «Индикатора 2» сверху вниз";
            TreeNodeName = string.Format("{{INDICATOR_TYPE_CANDLE_1}}{0} пересекает или касается {{INDICATOR_TYPE_CANDLE_2}}{1} сверху вниз", Mod1Format(), Mod2Format());
            Description = "Indicator1[ i ] < Indicator2[ j ] 'И' Indicator1[ i+1 ] >= Indicator2[ j+1 ]";
        }

        protected override bool GetResult(ConditionIndCrossParam P)
        {
            // Example: 8 vs 10 at the index and 10 vs 10 at index + 1 pass here but fail condition
            // 7.
            return Mod1(P.IND1[Candle1Index][Curve1Index]) < Mod2(P.IND2[Candle2Index][Curve2Index]) && Mod1(P.IND1[Candle1Index + 1][Curve1Index]) >= Mod2(P.IND2[Candle2Index + 1][Curve2Index]);
        }
    }
}
