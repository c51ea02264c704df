/*
 * Abstract base for the two-indicator comparison conditions: the constructor copies both
 * indicators' selectors and modifiers from CrossParams, the public GetResult(object) checks the
 * argument type and hands it to a derived GetResult, and derived classes compare values passed
 * through Mod1 and Mod2. Mod1Format and Mod2Format render the same modifiers as text suffixes that
 * derived constructors insert into TreeNodeName. ID, Name, TreeNodeName and Description are left
 * for derived constructors to set.
 */
using System;
using StrategyInterface;
using CysaNix.Config;

namespace CysaNix
{
    public abstract class IndCrossCondition : IConditionIndCross
    {
        public ConditionType CondType { get; }

        public int ID { get; protected set; }
        public string Name { get; protected set; }
        public string TreeNodeName { get; protected set; }
        public string Description { get; protected set; }

        //------------------------------------------------------------

        /// <summary>
        /// первый индикатор
        /// </summary>
        public IndicatorType Indicator1 { get; }
        /// <summary>
        /// идентификатор макроса, если условие построено на основе макроса
        /// </summary>
        public int CustomIndicator1ID { get; }
        /// <summary>
        /// Curve index passed to each IIndicatorValueEx in IND1, while Candle1Index selects the
        /// array element; derived conditions may also read Candle1Index + 1.
        /// </summary>
        public int Curve1Index { get; }
        public int Candle1Index { get; }
        /// <summary>
        /// Operand of Indicator1Modifier; its meaning depends on the modifier kind, see Mod1.
        /// </summary>
        protected decimal Indicator1ModifierValue { get; }
        protected IndicatorModifier Indicator1Modifier { get; }

        //------------------------------------------------------------

        /// <summary>
        /// второй индикатор
        /// </summary>
        public IndicatorType Indicator2 { get; }
        /// <summary>
        /// идентификатор макроса, если условие построено на основе макроса
        /// </summary>
        public int CustomIndicator2ID { get; }
        public int Curve2Index { get; }
        public int Candle2Index { get; }
        protected decimal Indicator2ModifierValue { get; }
        protected IndicatorModifier Indicator2Modifier { get; }

        //----------------------------------------------------

        public IndCrossCondition(CrossParams P)
        {
            // Texts start empty rather than null, so ToString returns an empty string if a derived
            // constructor sets no Name.
            CondType = ConditionType.cross;
            Name = string.Empty;
            TreeNodeName = string.Empty;
            Description = string.Empty;

            Indicator1 = P.Indicator1;
            CustomIndicator1ID = P.CustomIndicator1ID;
            Curve1Index = P.Curve1Index;
            Candle1Index = P.Candle1Index;
            Indicator1ModifierValue = P.Indicator1ModifierValue;
            Indicator1Modifier = P.Indicator1Modifier;

            Indicator2 = P.Indicator2;
            CustomIndicator2ID = P.CustomIndicator2ID;
            Curve2Index = P.Curve2Index;
            Candle2Index = P.Candle2Index;
            Indicator2ModifierValue = P.Indicator2ModifierValue;
            Indicator2Modifier = P.Indicator2Modifier;
        }

        /// <summary>
        /// Any argument that is not a ConditionIndCrossParam, null included, throws
        /// ArgumentException instead of reaching a derived comparison.
        /// </summary>
        public bool GetResult(object param)
        {
            if (param is ConditionIndCrossParam P)
                return GetResult(P);
            else
                throw new ArgumentException("Параметр не является типом ConditionIndCrossParam", nameof(param));
        }

        protected abstract bool GetResult(ConditionIndCrossParam P);

        //----------------------------------------------

        protected decimal Mod1(decimal Indicator1Value)
        {
            // Multiplier scales, Percent adds a percentage of the value, Value adds a constant;
            // any other kind returns the value unchanged. With value 200 and operand 5 these give
            // 1000, 210 and 205.
            switch (Indicator1Modifier)
            {
                case IndicatorModifier.Multiplier:
                    return Indicator1Value * Indicator1ModifierValue;
                case IndicatorModifier.Percent:
                    // Equals value × (1 + operand / 100); an operand of −5 gives 190 for 200.
                    return Indicator1Value + (Indicator1Value / 100M) * Indicator1ModifierValue;
                case IndicatorModifier.Value:
                    return Indicator1Value + Indicator1ModifierValue;
                default:
                    return Indicator1Value; // IndicatorModifier.None
            }
        }

        /// <summary>
        /// Same rules as Mod1, applied with the indicator 2 modifier and operand.
        /// </summary>
        protected decimal Mod2(decimal Indicator2Value)
        {
            switch (Indicator2Modifier)
            {
                case IndicatorModifier.Multiplier:
                    return Indicator2Value * Indicator2ModifierValue;
                case IndicatorModifier.Percent:
                    return Indicator2Value + (Indicator2Value / 100M) * Indicator2ModifierValue;
                case IndicatorModifier.Value:
                    return Indicator2Value + Indicator2ModifierValue;
                default:
                    return Indicator2Value; // IndicatorModifier.None
            }
        }

        /// <summary>
        /// Builds the suffix shown after indicator 1 in TreeNodeName, mirroring the arithmetic in
        /// Mod1.
        /// </summary>
        protected string Mod1Format()
        {
            switch (Indicator1Modifier)
            {
                case IndicatorModifier.Multiplier:
                    return string.Format(" × {0}", Indicator1ModifierValue);
                case IndicatorModifier.Percent:
                    // The sign is printed separately from the absolute value, and the format drops
                    // trailing zeros, so an operand of 2.50 prints as +2.5%.
                    return string.Format(" {0}{1}%", (Indicator1ModifierValue > 0 ? "+" : "-"), Math.Abs(Indicator1ModifierValue).ToString("0.###############"));
                case IndicatorModifier.Value:
                    return string.Format(" {0}{1}", (Indicator1ModifierValue > 0 ? "+" : "-"), Math.Abs(Indicator1ModifierValue).ToString("0.###############"));
                default:
                    return string.Empty; // IndicatorModifier.None
            }
        }

        /// <summary>
        /// Same suffixes as Mod1Format, built from the indicator 2 modifier.
        /// </summary>
        protected string Mod2Format()
        {
            switch (Indicator2Modifier)
            {
                case IndicatorModifier.Multiplier:
                    return string.Format(" ×{0}", Indicator2ModifierValue);
                case IndicatorModifier.Percent:
                    return string.Format(" {0}{1}%", (Indicator2ModifierValue > 0 ? "+" : "-"), Math.Abs(Indicator2ModifierValue).ToString("0.###############"));
                case IndicatorModifier.Value:
                    return string.Format(" {0}{1}", (Indicator2ModifierValue > 0 ? "+" : "-"), Math.Abs(Indicator2ModifierValue).ToString("0.###############"));
                default:
                    return string.Empty; // IndicatorModifier.None
            }
        }

        //----------------------------------------------

        public override string ToString()
        {
            return Name;
        }
    }
}
