/*
 * Condition 1: true when modified indicator 1 is strictly greater than modified indicator 2, each
 * read at its own candle and curve.
 */
using CysaNix.Config;
using StrategyInterface;

namespace CysaNix
{
    public class CrossCond_1 : IndCrossCondition
    {
        public CrossCond_1(CrossParams P) : base(P)
        {
            ID = 1;
            Name = "«Индикатор 1» строго больше «Индикатора 2»";
            // Doubled braces stay as literal braces; {0} and {1} take the modifier suffixes.
            TreeNodeName = string.Format("{{INDICATOR_TYPE_CANDLE_1}}{0} > {{INDICATOR_TYPE_CANDLE_2}}{1}", Mod1Format(), Mod2Format());
            Description = "Indicator1[ i ] > Indicator2[ j ]";
        }

        protected override bool GetResult(ConditionIndCrossParam P)
        {
            return Mod1(P.IND1[Candle1Index][Curve1Index]) > Mod2(P.IND2[Candle2Index][Curve2Index]);
        }
    }
}
