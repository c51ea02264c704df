/*
 * Defines the Fractals indicator and fourteen nested conditions that read its two curves: up
 * fractals at index 0 and down fractals at index 1. The outer class names the curves, builds the
 * graph identifier box and two decimal offset text boxes, and passes data checks to the base
 * class. Each condition's GetResult filters P.IND to entries whose chosen curve value is above
 * zero, takes the first one, two or three of them, and compares them with each other or with the
 * close of P.CANDLE[0]. The price conditions read the offsets through the control keys in their
 * Fields. Cond_13 and Cond_14 keep state between calls so that they fire when a fractal is new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class Fractals : ConditionOfindicatorBase, IConditionOfindicator
    {
        public Fractals()
            : base(IndicatorType.Fractals)
        {
            // The curves are added in this order, so the up curve sits at position 0 and the down
            // curve at 1, which are the indexes the conditions read through Values[0] and
            // Values[1].
            NamesCurves.Add("Фрактал вверх");
            NamesCurves.Add("Фрактал вниз");
        }

        /// <summary>
        /// Returns a new identifier box on every call, built from IndType, the Russian label and
        /// the string FRACTALS.
        /// </summary>
        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Fractals:", "FRACTALS");
        }

        /// <summary>
        /// Builds a fresh dictionary on each call with two decimal text boxes, both starting at
        /// "0". The keys are the same strings the conditions list in Fields and read back with
        /// getControlValue, so renaming a key here means changing every GetResult that uses it.
        /// </summary>
        public override Dictionary<string, S_Control> GetControls()
        {
            Dictionary<string, S_Control> controls = new Dictionary<string, S_Control>();

            S_TextBox pipsOpen = new S_TextBox();
            pipsOpen.LabelText = "Пункты для открытия по Fractals:";
            pipsOpen.Text = "0";
            pipsOpen.ValueType = TextBoxValueType.Decimal;
            pipsOpen.Width = 60;
            controls.Add("Fractals_Pips_open", pipsOpen);

            S_TextBox pipsClose = new S_TextBox();
            pipsClose.LabelText = "Пункты для закрытия по Fractals:";
            pipsClose.Text = "0";
            pipsClose.ValueType = TextBoxValueType.Decimal;
            pipsClose.Width = 60;
            controls.Add("Fractals_Pips_close", pipsClose);

            return controls;
        }

        /// <summary>
        /// Passes the flags false and true to the base overload; MoneyFlowIndex passes the same
        /// pair, while Ichimoku and Momentum pass only true.
        /// </summary>
        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return CheckData(P, out Error, false, true);
        }

        /// <summary>
        /// The base receives a fixed 0 where Cond_7 passes CurveIndex, and GetResult here reads
        /// curve 0.
        /// </summary>
        public class Cond_1 : IndCondition
        {
            public Cond_1(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 0, 0)
            {
                ID = 1;
                Name = "Цена больше последнего фрактала вверх на заданные пункты";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Fields = new string[] { "Fractals_Pips_open", "Fractals_Pips_close" };
                Description = "CLOSE[ 0 ] > UP[ i ] + пункты для открытия/закрытия";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Both offsets are read on every call, but only one is used, chosen by
                // P.IsOpenSignal in the comparison below.
                decimal pipsOpen = toDecimal(P.getControlValue<string>("Fractals_Pips_open"));
                decimal pipsClose = toDecimal(P.getControlValue<string>("Fractals_Pips_close"));
                // An entry counts as an up fractal only when Values[0] is above zero, so entries
                // holding zero are skipped; Take(1) keeps the first match in P.IND's order.
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[0].Value > 0).Take(1).ToArray();
                if (fractals.Length == 1)
                {
                    // Example: an up fractal of 1.2500 with an open offset of 0.0010 on an open
                    // signal gives a threshold of 1.2510, so a close of 1.2510 gives false and
                    // 1.2511 gives true; on a close signal the close offset replaces 0.0010.
                    return P.CANDLE[0].Close > fractals[0][0] + (P.IsOpenSignal ? pipsOpen : pipsClose);
                }
                // With no up fractal in P.IND the condition gives false rather than throwing.
                return false;
            }
        }

        public class Cond_2 : IndCondition
        {
            public Cond_2(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 1, 0)
            {
                ID = 2;
                Name = "Цена меньше последнего фрактала вниз на заданные пункты";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Fields = new string[] { "Fractals_Pips_open", "Fractals_Pips_close" };
                Description = "CLOSE[ 0 ] < DOWN[ i ] - пункты для открытия/закрытия";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                decimal pipsOpen = toDecimal(P.getControlValue<string>("Fractals_Pips_open"));
                decimal pipsClose = toDecimal(P.getControlValue<string>("Fractals_Pips_close"));
                // Down fractals are the entries whose Values[1] is above zero.
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[1].Value > 0).Take(1).ToArray();
                if (fractals.Length == 1)
                {
                    // This mirrors Cond_1 with the offset subtracted: a down fractal at 1.2000
                    // with a close offset of 0.0005 on a close signal needs a close below 1.1995.
                    return P.CANDLE[0].Close < fractals[0][1] - (P.IsOpenSignal ? pipsOpen : pipsClose);
                }
                return false;
            }
        }

        public class Cond_3 : IndCondition
        {
            public Cond_3(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 0, 0)
            {
                ID = 3;
                Name = "Цена больше последних 2-х фракталов вверх на заданные пункты";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Fields = new string[] { "Fractals_Pips_open", "Fractals_Pips_close" };
                Description = "CLOSE[ 0 ] > Max(UP[ i ], UP[ i+1 ]) + пункты для открытия/закрытия";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                decimal pipsOpen = toDecimal(P.getControlValue<string>("Fractals_Pips_open"));
                decimal pipsClose = toDecimal(P.getControlValue<string>("Fractals_Pips_close"));
                // Two up fractals are needed; with only one in P.IND the result is false.
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[0].Value > 0).Take(2).ToArray();
                if (fractals.Length == 2)
                {
                    // Max takes the higher of the two: fractals at 1.30 and 1.32 with an offset of
                    // 0.01 require a close above 1.33.
                    return P.CANDLE[0].Close > fractals.Max(a => a.Values[0].Value) + (P.IsOpenSignal ? pipsOpen : pipsClose);
                }
                return false;
            }
        }

        public class Cond_4 : IndCondition
        {
            public Cond_4(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 1, 0)
            {
                ID = 4;
                Name = "Цена меньше последних 2-х фракталов вниз на заданные пункты";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Fields = new string[] { "Fractals_Pips_open", "Fractals_Pips_close" };
                Description = "CLOSE[ 0 ] < Min(DOWN[ i ], DOWN[ i+1 ]) - пункты для открытия/закрытия";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                decimal pipsOpen = toDecimal(P.getControlValue<string>("Fractals_Pips_open"));
                decimal pipsClose = toDecimal(P.getControlValue<string>("Fractals_Pips_close"));
                // With fewer than two down fractals in P.IND the result is false, whatever the
                // close is.
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[1].Value > 0).Take(2).ToArray();
                if (fractals.Length == 2)
                {
                    // Uses Min, so the close has to be below the lower of the two
                    // down-fractals less the offset.
                    return P.CANDLE[0].Close < fractals.Min(a => a.Values[1].Value) - (P.IsOpenSignal ? pipsOpen : pipsClose);
                }
                return false;
            }
        }

        public class Cond_5 : IndCondition
        {
            public Cond_5(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 0, 0)
            {
                ID = 5;
                Name = "Цена больше последних 3-х фракталов вверх на заданные пункты";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Fields = new string[] { "Fractals_Pips_open", "Fractals_Pips_close" };
                Description = "CLOSE[ 0 ] > Max(UP[ i ], UP[ i+1 ], UP[ i+2 ]) + пункты для открытия/закрытия";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                decimal pipsOpen = toDecimal(P.getControlValue<string>("Fractals_Pips_open"));
                decimal pipsClose = toDecimal(P.getControlValue<string>("Fractals_Pips_close"));
                // This works like Cond_3 with three up fractals: for 1.30, 1.32 and 1.31 with a
                // zero offset, the close must be above 1.32.
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[0].Value > 0).Take(3).ToArray();
                if (fractals.Length == 3)
                {
                    return P.CANDLE[0].Close > fractals.Max(a => a.Values[0].Value) + (P.IsOpenSignal ? pipsOpen : pipsClose);
                }
                return false;
            }
        }

        public class Cond_6 : IndCondition
        {
            public Cond_6(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 1, 0)
            {
                ID = 6;
                Name = "Цена меньше последних 3-х фракталов вниз на заданные пункты";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Fields = new string[] { "Fractals_Pips_open", "Fractals_Pips_close" };
                Description = "CLOSE[ 0 ] < Min(DOWN[ i ], DOWN[ i+1 ], DOWN[ i+2 ]) - пункты для открытия/закрытия";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                decimal pipsOpen = toDecimal(P.getControlValue<string>("Fractals_Pips_open"));
                decimal pipsClose = toDecimal(P.getControlValue<string>("Fractals_Pips_close"));
                // All three down fractals must exist; with only two the result is false even if
                // the close is below both.
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[1].Value > 0).Take(3).ToArray();
                if (fractals.Length == 3)
                {
                    // As in Cond_4, Min picks the lowest of the three down-fractals before the
                    // offset is taken off.
                    return P.CANDLE[0].Close < fractals.Min(a => a.Values[1].Value) - (P.IsOpenSignal ? pipsOpen : pipsClose);
                }
                return false;
            }
        }

        public class Cond_7 : IndCondition
        {
            public Cond_7(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, CurveIndex, 0)
            {
                ID = 7;
                Name = "Последние фракталы вверх и вниз выше предыдущих фракталов вверх и вниз соответственно";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Description = "BUY: UP[ i ] > UP[ i+1 ] 'И' DOWN[ i ] > DOWN[ i+1 ].";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Up and down fractals are searched separately, so the two pairs can come from
                // different entries of P.IND.
                IIndicatorValueEx[] upFractals = P.IND.Where(a => a.Values[0].Value > 0).Take(2).ToArray();
                IIndicatorValueEx[] downFractals = P.IND.Where(a => a.Values[1].Value > 0).Take(2).ToArray();
                // All four values must exist. Example: up values 1.35 then 1.33 and down values
                // 1.30 then 1.28 give true; equal values give false because both comparisons are
                // strict.
                return upFractals.Length == 2 && downFractals.Length == 2
                    && upFractals[0][0] > upFractals[1][0] && downFractals[0][1] > downFractals[1][1];
            }
        }

        public class Cond_8 : IndCondition
        {
            public Cond_8(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, CurveIndex, 0)
            {
                ID = 8;
                Name = "Последние фракталы вверх и вниз ниже предыдущих фракталов вверх и вниз соответственно";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Description = "SELL: UP[ i ] < UP[ i+1 ] 'И' DOWN[ i ] < DOWN[ i+1 ].";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                IIndicatorValueEx[] upFractals = P.IND.Where(a => a.Values[0].Value > 0).Take(2).ToArray();
                IIndicatorValueEx[] downFractals = P.IND.Where(a => a.Values[1].Value > 0).Take(2).ToArray();
                // This is the strict opposite of Cond_7, so when either pair holds equal values,
                // both Cond_7 and Cond_8 return false.
                return upFractals.Length == 2 && downFractals.Length == 2
                    && upFractals[0][0] < upFractals[1][0] && downFractals[0][1] < downFractals[1][1];
            }
        }

        public class Cond_9 : IndCondition
        {
            public Cond_9(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 1, 0)
            {
                ID = 9;
                Name = "Последний фрактал вниз выше предыдущего фрактала вниз";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Description = "BUY: DOWN[ i ] > DOWN[ i+1 ].";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[1].Value > 0).Take(2).ToArray();
                // Compares the first down fractal with the second; a tie, or fewer than two down
                // fractals, gives false.
                return fractals.Length == 2 && fractals[0][1] > fractals[1][1];
            }
        }

        public class Cond_10 : IndCondition
        {
            public Cond_10(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 1, 0)
            {
                ID = 10;
                Name = "Последний фрактал вниз ниже предыдущего фрактала вниз";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Description = "BUY: DOWN[ i ] < DOWN[ i+1 ].";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[1].Value > 0).Take(2).ToArray();
                // This reverses the comparison of Cond_9, with the same false result for ties and
                // missing fractals.
                return fractals.Length == 2 && fractals[0][1] < fractals[1][1];
            }
        }

        public class Cond_11 : IndCondition
        {
            public Cond_11(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 0, 0)
            {
                ID = 11;
                Name = "Последний фрактал вверх ниже предыдущего фрактала вверх";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Description = "UP[ i ] < UP[ i+1 ].";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[0].Value > 0).Take(2).ToArray();
                // Compares the first two up fractals strictly; a tie or a lone fractal gives
                // false.
                return fractals.Length == 2 && fractals[0][0] < fractals[1][0];
            }
        }

        public class Cond_12 : IndCondition
        {
            public Cond_12(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 0, 0)
            {
                ID = 12;
                Name = "Последний фрактал вверх выше предыдущего фрактала вверх";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Description = "UP[ i ] > UP[ i+1 ].";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                IIndicatorValueEx[] fractals = P.IND.Where(a => a.Values[0].Value > 0).Take(2).ToArray();
                // This reverses Cond_11; a tie or fewer than two up fractals gives false.
                return fractals.Length == 2 && fractals[0][0] > fractals[1][0];
            }
        }

        public class Cond_13 : IndCondition
        {
            /// <summary>
            /// Holds the down fractal seen on the previous call that found one; it is null until
            /// that first call and is only ever set to a non-null fractal after that.
            /// </summary>
            private IIndicatorValueEx prev_fractal;
            /// <summary>
            /// Holds the time of the fractal last reported as new; it stays MinValue until a
            /// fractal is reported.
            /// </summary>
            private DateTime n_fractal_candle = DateTime.MinValue;

            public Cond_13(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 1, 0)
            {
                ID = 13;
                Name = "Появился новый фрактал вниз";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Description = "На графике появился новый фрактал вниз.";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Gives the first down fractal in P.IND, or null when there is none; then the
                // method returns false and leaves the state unchanged.
                IIndicatorValueEx fractal = P.IND.Where(a => a.Values[1].Value > 0).FirstOrDefault();
                if (fractal != null)
                {
                    // A fractal whose DateTime differs from the remembered one counts as new, so
                    // the state moves to it and the call returns true.
                    if (prev_fractal != null && prev_fractal.DateTime != fractal.DateTime)
                    {
                        prev_fractal = fractal;
                        n_fractal_candle = fractal.DateTime;
                        return true;
                    }
                    // On the first call that finds a fractal, the fractal is only remembered. It
                    // is reported only if its time equals the current candle's, so a fractal
                    // already on the chart at start does not fire.
                    if (prev_fractal == null)
                    {
                        prev_fractal = fractal;
                        if (P.CANDLE[0].DateTime == fractal.DateTime)
                        {
                            n_fractal_candle = fractal.DateTime;
                            return true;
                        }
                        return false;
                    }
                    // For the same fractal as before, the result stays true only while the current
                    // candle is the fractal's own candle. Example: a new fractal at 10:20 reported
                    // while P.CANDLE[0] is 10:30 gives false on the next call at 10:30; had the
                    // candle been 10:20, repeated calls would keep returning true.
                    if (P.CANDLE[0].DateTime == n_fractal_candle)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Runs the same state logic as Cond_13, but on the up curve (Values[0]).
        /// </summary>
        public class Cond_14 : IndCondition
        {
            private IIndicatorValueEx prev_fractal;
            private DateTime n_fractal_candle = DateTime.MinValue;

            public Cond_14(int CandleIndex, int CurveIndex)
                : base(IndicatorType.Fractals, CandleIndex, 0, 0)
            {
                ID = 14;
                Name = "Появился новый фрактал вверх";
                TreeNodeName = "{INDICATOR_INDEX}: " + Name;
                Description = "На графике появился новый фрактал вверх.";
                CurveSelection = false;
                CandleSelection = false;
            }

            public override bool GetResult(ConditionIndParam P)
            {
                // Each instance keeps its own prev_fractal and n_fractal_candle, so two Cond_14
                // objects evaluated on the same data track new fractals separately.
                IIndicatorValueEx fractal = P.IND.Where(a => a.Values[0].Value > 0).FirstOrDefault();
                if (fractal != null)
                {
                    if (prev_fractal != null && prev_fractal.DateTime != fractal.DateTime)
                    {
                        prev_fractal = fractal;
                        n_fractal_candle = fractal.DateTime;
                        return true;
                    }
                    if (prev_fractal == null)
                    {
                        prev_fractal = fractal;
                        if (P.CANDLE[0].DateTime == fractal.DateTime)
                        {
                            n_fractal_candle = fractal.DateTime;
                            return true;
                        }
                        return false;
                    }
                    if (P.CANDLE[0].DateTime == n_fractal_candle)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
