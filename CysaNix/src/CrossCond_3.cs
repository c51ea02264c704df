/*
 * Condition 3: true when the modified values of both indicators are exactly equal.
 */
using CysaNix.Config;
using StrategyInterface;

namespace CysaNix
{
    public class CrossCond_3 : IndCrossCondition
    {
        public CrossCond_3(CrossParams P) : base(P)
        {
            ID = 3;
            Name = "«Индикатор 1» равен «Индикатору 2»";
            TreeNodeName = string.Format("{{INDICATOR_TYPE_CANDLE_1}}{0} == {{INDICATOR_TYPE_CANDLE_2}}{1}", Mod1Format(), Mod2Format());
            Description = "Indicator1[ i ] == Indicator2[ j ]";
        }

        protected override bool GetResult(ConditionIndCrossParam P)
        {
            // Decimal equality ignores scale, so indicator 1 at 1.5 with Multiplier 2 gives 3.0
            // and matches an unmodified 3, while 3.0000001 fails.
            return Mod1(P.IND1[Candle1Index][Curve1Index]) == Mod2(P.IND2[Candle2Index][Curve2Index]);
        }
    }
}
