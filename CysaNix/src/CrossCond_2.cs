/*
 * Condition 2: true when modified indicator 1 is greater than or equal to modified indicator 2; it
 * differs from condition 1 only by accepting equal values.
 */
using CysaNix.Config;
using StrategyInterface;

namespace CysaNix
{
    public class CrossCond_2 : IndCrossCondition
    {
        public CrossCond_2(CrossParams P) : base(P)
        {
            ID = 2;
            Name = "«Индикатор 1» больше либо равен «Индикатору 2»";
            TreeNodeName = string.Format("{{INDICATOR_TYPE_CANDLE_1}}{0} >= {{INDICATOR_TYPE_CANDLE_2}}{1}", Mod1Format(), Mod2Format());
            Description = "Indicator1[ i ] >= Indicator2[ j ]";
        }

        protected override bool GetResult(ConditionIndCrossParam P)
        {
            // With no modifiers, values 10 and 10 pass here but fail condition 1.
            return Mod1(P.IND1[Candle1Index][Curve1Index]) >= Mod2(P.IND2[Candle2Index][Curve2Index]);
        }
    }
}
