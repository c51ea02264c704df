/*
 * Tests the CysaNix conditions assembly with hand-built inputs. The catalogue test loads every
 * concrete indicator and condition class the way the program does. Single conditions are then run
 * on faked indicator values, each array newest candle first: data checks, the line-up, cross,
 * level, grid and time conditions. Fractal and price-level conditions also get one candle and
 * faked strategy controls. Last comes the XML round trip of CrossParams. Value, Curve and Log are
 * the minimal fakes the parameter objects need, and Log records the errors a condition reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using CysaNix;
using CysaNix.Config;
using CysaNix.Indicators;
using CysaNix.IndConditionUniversal;
using StrategyInterface;
using Xunit;

namespace IxriLia.Tests
{
    public class CysaNixTests
    {
        // Indicator value of one candle, one number a curve.
        private class Value : IIndicatorValueEx
        {
            /// <summary>
            /// Indexed by curve number, so Value(0, 95) puts 0 on curve 0 and 95 on curve 1.
            /// </summary>
            private readonly decimal[] curves;
            public Value(params decimal[] curves) { this.curves = curves; }
            public DateTime DateTime => DateTime.Today;
            /// <summary>
            /// Builds new Curve objects on every read, one per number, in curve order.
            /// </summary>
            public ICurveValue[] Values => curves.Select(c => (ICurveValue)new Curve(c)).ToArray();
            public int Length => curves.Length;
            public decimal this[int curve] => curves[curve];
        }

        private class Curve : ICurveValue
        {
            public Curve(decimal value) { Value = value; }
            public decimal Value { get; }
            /// <summary>
            /// Every curve reports that it exists, so no condition here takes a missing-value path.
            /// </summary>
            public bool DoesExist => true;
        }

        private class Log : ILogger
        {
            /// <summary>
            /// Only Error fills this list; LastError is never set by it and ResetError clears
            /// nothing.
            /// </summary>
            public List<string> Errors = new List<string>();
            public string LastError { get; set; }
            public void Error(string msg) { Errors.Add(msg); }
            public void WriteToLog(string msg) { }
            public void ResetError() { }
        }

        // Newest candle first, as the program passes indicator values.
        private static IIndicatorValueEx[] Values(params decimal[] oneCurve) => oneCurve.Select(v => (IIndicatorValueEx)new Value(v)).ToArray();

        /// <summary>
        /// An AC parameter that carries only the values; every other argument is null, zero or a
        /// fixed name, which is enough for the conditions tested with it.
        /// </summary>
        private static ConditionIndParam IndParam(IIndicatorValueEx[] values) =>
            new ConditionIndParam(IndicatorType.AC, 0, 0, "AC", true, null, null, null, null, null, values, 0, DateTime.Now, null);

        /// <summary>
        /// Creates one instance of each concrete class in the conditions assembly that implements
        /// T, passing args to its constructor; Activator throws when a class has no constructor
        /// matching args.
        /// </summary>
        private static List<T> Load<T>(params object[] args)
        {
            // The same reflection call CustomStrategyHelper makes on the conditions assembly.
            return Assembly.GetAssembly(typeof(IndCondition)).GetTypes()
                .Where(a => a.IsClass && !a.IsAbstract && typeof(T).IsAssignableFrom(a))
                .Select(t => (T)Activator.CreateInstance(t, args)).ToList();
        }

        [Fact]
        public void CatalogueLoadsEveryIndicatorAndCondition()
        {
            // The assembly version is pinned, so a build with any other version fails here first.
            Assert.Equal(new Version(2, 2, 0, 0), Assembly.GetAssembly(typeof(IndCondition)).GetName().Version);

            List<IConditionOfindicator> indicators = Load<IConditionOfindicator>();
            // Forty indicator classes, and the next line requires each to have its own IndType, so
            // two classes sharing a type would fail.
            Assert.Equal(40, indicators.Count);
            Assert.Equal(indicators.Count, indicators.Select(i => i.IndType).Distinct().Count());
            // The curve count comes from IndicatorType's attribute and must match the curve names.
            Assert.All(indicators, i => Assert.Equal(i.NamesCurves.Count, i.CurvesCount));
            // Every indicator must offer condition 1000, the line-up condition tested below.
            Assert.All(indicators, i => Assert.Contains(i.ConditionList, c => c.ID == 1000));
            Assert.True(indicators.Single(i => i.IndType == IndicatorType.Price).IsPriceIndicator);
            Assert.False(indicators.Single(i => i.IndType == IndicatorType.RSI).IsPriceIndicator);

            // Counts distinct IDs, so two classes with the same ID lower the count and fail the
            // check.
            Assert.Equal(9, Load<IConditionIndCross>(new CrossParams()).Select(c => c.ID).Distinct().Count());
            Assert.Equal(11, Load<IConditionIndCrossLevel>(new CrossLevelParams()).Select(c => c.ID).Distinct().Count());
            Assert.Equal(13, Load<IConditionGridLevels>(new GridLevelsParams()).Select(c => c.ID).Distinct().Count());
        }

        [Fact]
        public void DataCheckRejectsWrongCurvesAndAllZero()
        {
            var ac = new AC();
            // One value with two curves given to AC, which has one curve: rejected, and the
            // message names both counts.
            Assert.False(ac.CheckData(IndParam(new IIndicatorValueEx[] { new Value(1, 2) }), out string error));
            Assert.Contains("2 линии из 1", error);
            // All-zero values are rejected, while a single non-zero value among zeros passes.
            Assert.False(ac.CheckData(IndParam(Values(0, 0, 0)), out error));
            Assert.True(ac.CheckData(IndParam(Values(0, 1, 0)), out error));
            // With NotZero a single zero value fails too.
            Assert.False(ac.CheckData(IndParam(Values(0, 1, 0)), out error, true));
        }

        [Fact]
        public void LineUpConditionComparesWithThePreviousCandle()
        {
            var up = new IndCondition_1000(IndicatorType.AC, 0, 0, 0);
            // Newest 5 against previous 4 rises, so true; 4 against 4 gives false, so the
            // comparison is strict.
            Assert.True(up.GetResult((object)IndParam(Values(5, 4))));
            Assert.False(up.GetResult((object)IndParam(Values(4, 4))));
            // Any argument that is not a condition parameter throws ArgumentException instead of
            // returning false.
            Assert.Throws<ArgumentException>(() => up.GetResult("not a parameter"));
        }

        [Fact]
        public void CrossUpAppliesModifiers()
        {
            var cross = new CrossCond_6(new CrossParams(IndicatorType.AC, 0, 0, 0, 0, IndicatorModifier.None, 0,
                                                        IndicatorType.AO, 0, 0, 0, 0, IndicatorModifier.None, 0));
            // Indicator 1 goes 9 then 11 (oldest to newest) and indicator 2 stays at 10: below or
            // equal before, above now, so it crosses up.
            var P = new ConditionIndCrossParam(null, null, null, null, Values(11, 9), Values(10, 10));
            Assert.True(cross.GetResult(P));

            // Value -2 moves indicator 1 below indicator 2 on the newest candle: no cross.
            var shifted = new CrossCond_6(new CrossParams(IndicatorType.AC, 0, 0, 0, 0, IndicatorModifier.Value, -2,
                                                          IndicatorType.AO, 0, 0, 0, 0, IndicatorModifier.None, 0));
            // With the offset the newest value of indicator 1 is 11 + (-2) = 9, not above 10.
            Assert.False(shifted.GetResult(P));
            // The tree node name carries the modifier value next to the indicator.
            Assert.Contains("} -2 пересекает", shifted.TreeNodeName);
        }

        [Fact]
        public void IndicatorAgainstLevel()
        {
            var above = new CrossLevelCond_1(new CrossLevelParams(IndicatorType.AC, 0, 0, 0, 0, 0));
            // 30.5 against level 30 is true, while 30 against 30 is false: equality is not enough.
            Assert.True(above.GetResult((object)new ConditionIndCrossLevelParam(null, null, null, null, Values(30.5M), 30)));
            Assert.False(above.GetResult((object)new ConditionIndCrossLevelParam(null, null, null, null, Values(30), 30)));
        }

        [Fact]
        public void GridCountsDownCrossingsAndLogsBadParameters()
        {
            var grid = new GridLevelsCond_4(new GridLevelsParams(IndicatorType.AC, 0, 0, 0, 0, 0));
            var log = new Log();
            // Oldest to newest: 15 15 15 15 5 crosses the level 10 downwards once.
            IIndicatorValueEx[] values = Values(5, 15, 15, 15, 15);
            // With the one downward crossing in these values, the last argument 1 gives true and 2
            // gives false.
            Assert.True(grid.GetResult(new ConditionIndGridLevelsParam(null, null, log, null, values, 10, 0, 0, 5, 0, 1)));
            Assert.False(grid.GetResult(new ConditionIndGridLevelsParam(null, null, log, null, values, 10, 0, 0, 5, 0, 2)));
            // Valid parameters log nothing.
            Assert.Empty(log.Errors);

            // A shift not below the grid step is rejected and logged instead of evaluated.
            Assert.False(grid.GetResult(new ConditionIndGridLevelsParam(null, null, log, null, values, 10, 10, 0, 5, 0, 1)));
            // The rejected case returns false and logs exactly one error, whose text names the
            // grid shift.
            Assert.Contains("Сдвиг сетки", Assert.Single(log.Errors));
        }

        [Fact]
        public void TimeWindowAlsoAcrossMidnight()
        {
            var day = new ConditionTime(new TimeSpan(10, 0, 0), new TimeSpan(18, 0, 0), false, new int[0]);
            // The end time itself still counts as inside, while 9:59 before the 10:00 start does
            // not.
            Assert.True(day.GetResult(new DateTime(2024, 3, 4, 18, 0, 0)));
            Assert.False(day.GetResult(new DateTime(2024, 3, 4, 9, 59, 0)));

            // A start later than the end makes the window wrap over midnight: 23:30 and 1:00 are
            // inside, noon is not.
            var night = new ConditionTime(new TimeSpan(22, 0, 0), new TimeSpan(2, 0, 0), false, new int[0]);
            Assert.True(night.GetResult(new DateTime(2024, 3, 4, 23, 30, 0)));
            Assert.True(night.GetResult(new DateTime(2024, 3, 4, 1, 0, 0)));
            Assert.False(night.GetResult(new DateTime(2024, 3, 4, 12, 0, 0)));

            // 2024-03-03 is a Sunday (0); only Monday (1) is allowed.
            var monday = new ConditionTime(new TimeSpan(0, 0, 0), new TimeSpan(23, 59, 0), true, new[] { 1 });
            // The third argument true turns the weekday list on, so the time window alone is not
            // enough.
            Assert.False(monday.GetResult(new DateTime(2024, 3, 3, 12, 0, 0)));
            Assert.True(monday.GetResult(new DateTime(2024, 3, 4, 12, 0, 0)));
        }

        // One candle closing at close; every control reads 0 except those given.
        private static ConditionIndParam CandleParam(IndicatorType type, decimal close, IIndicatorValueEx[] values, params (string Control, string Value)[] controls) =>
            new ConditionIndParam(type, 0, 0, type.ToString(), true, null,
                StrategyEditorTests.Fake<IDataHelper>.Of((n, a) => controls.Where(c => ((string)a[0]).EndsWith("___" + c.Control)).Select(c => c.Value).FirstOrDefault() ?? "0"),
                new Log(), null, new ICandleInfo[] { new IxriLia.Connector.DataStructures.CandleInfo(DateTime.Today, close, close, close, close, 1) },
                values, close, DateTime.Now, StrategyEditorTests.Fake<ISecurityInfo>.Of((n, a) => null));

        [Fact]
        public void DownFractalConditionsNeedTheCloseBelowTheLowestFractal()
        {
            // Down-fractals at 95, 105 and 110 (curve 1), newest first; the close 100 lies between them.
            IIndicatorValueEx[] fractals = { new Value(0, 95), new Value(0, 105), new Value(0, 110) };
            // The close of 100 is above the lowest fractal 95, so both conditions are false; a
            // close of 90 is below it and gives true.
            Assert.False(new Fractals.Cond_4(0, 1).GetResult(CandleParam(IndicatorType.Fractals, 100, fractals)));
            Assert.False(new Fractals.Cond_6(0, 1).GetResult(CandleParam(IndicatorType.Fractals, 100, fractals)));
            Assert.True(new Fractals.Cond_4(0, 1).GetResult(CandleParam(IndicatorType.Fractals, 90, fractals)));
        }

        [Fact]
        public void PriceLevelWithoutAStepIsThePlainLevel()
        {
            // Level 100 with the step left at 0: a close of 90 is below the level, not above it.
            // The same holds for the crossing conditions 17 (upwards) and 18 (downwards).
            ConditionIndParam P() => CandleParam(IndicatorType.Price, 90, Values(90), ("Level_of_price", "100"));
            // P() builds a fresh parameter for each condition; its fake data helper answers "100"
            // only for a control whose name ends in ___Level_of_price and "0" for every other,
            // which keeps the step at 0.
            Assert.Equal(new[] { false, true, false, true },
                new IndCondition[] { new Price.cond_15(0, 0), new Price.cond_16(0, 0), new Price.cond_17(0, 0), new Price.cond_18(0, 0) }.Select(c => c.GetResult(P())));
        }

        [Fact]
        public void CrossParamsXmlRoundTrip()
        {
            // Indicator 1 is custom indicator 7 with a 2.5 percent modifier; indicator 2 is the
            // built-in MACD with an ID of 9 passed in.
            var saved = new CrossParams(IndicatorType.CustomIndicator, 7, 1, 2, 3, IndicatorModifier.Percent, 2.5M,
                                        IndicatorType.MACD, 9, 0, 1, 0, IndicatorModifier.None, 0);
            var serializer = new XmlSerializer(typeof(CrossParams));
            var xml = new StringWriter();
            serializer.Serialize(xml, saved);
            // The ID of a built-in indicator is not written.
            Assert.DoesNotContain("CustomIndicator2ID", xml.ToString());

            // Read back through the same serializer from the text it wrote.
            var read = (CrossParams)serializer.Deserialize(new StringReader(xml.ToString()));
            Assert.Equal(IndicatorType.CustomIndicator, read.Indicator1);
            Assert.Equal(7, read.CustomIndicator1ID);
            Assert.Equal(3, read.Candle1Index);
            Assert.Equal(IndicatorModifier.Percent, read.Indicator1Modifier);
            Assert.Equal(2.5M, read.Indicator1ModifierValue);
            Assert.Equal(IndicatorType.MACD, read.Indicator2);
            // The 9 passed for MACD was never written, so it reads back as 0.
            Assert.Equal(0, read.CustomIndicator2ID);
            Assert.Equal(1, read.Curve2Index);
        }
    }
}
