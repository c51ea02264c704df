/*
 * Implements three grid-level conditions on top of IndConditionGridLevels: an upward and a
 * downward crossing between the previous and the selected candle, and a count of upward crossings
 * per level over a window. Each relies on the base GetResult having validated the rows and grid
 * settings beforehand.
 */
using System;
using System.Linq;

using StrategyInterface;

namespace CysaNix
{
    //UP
    public class GridLevelsCond_1 : IndConditionGridLevels
    {
        public GridLevelsCond_1(Config.GridLevelsParams P) : base(P)
        {
            ID = 1;
            Name = "«Индикатор» пересекает уровень «сетки уровней» снизу вверх";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} пересекает уровень «{GRID_LEVELS_MAME}» снизу вверх";
            Description = "Indicator[ i ] > Level 'И' Indicator[ i+1 ] < Level";
            CandleSelection = true;
        }
        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            // The band of the previous candle (CandleIndex + 1) anchors a RangeInfo, and the
            // condition holds only when the level crossed by the selected candle's value equals
            // UpLevel. With Range 10 and ShiftRange 2, a previous value of 29 gives band 2.
            decimal CurrValue = P.IND[CandleIndex][CurveIndex];
            int prev = Convert.ToInt32(Math.Floor(((P.IND[CandleIndex + 1][CurveIndex]) - P.ShiftRange) / P.Range));
            RangeInfo R = new RangeInfo(prev, 0.000001M, P.Range, P.ShiftRange);

            var decimal_crossed_level = R.GetCrossedLevel(CurrValue, P.LevelMargin);
            if (decimal_crossed_level != null)
            {
                return R.UpLevel == decimal_crossed_level;
            }
            return false;
        }
    }

    //DOWN
    public class GridLevelsCond_2 : IndConditionGridLevels
    {
        public GridLevelsCond_2(Config.GridLevelsParams P) : base(P)
        {
            ID = 2;
            Name = "«Индикатор» пересекает уровень «сетки уровней» сверху вниз";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} пересекает уровень «{GRID_LEVELS_MAME}» сверху вниз";
            Description = "Indicator[ i ] < Level 'И' Indicator[ i+1 ] > Level";
            CandleSelection = true;
        }
        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            // Mirror of condition 1: true only when the reported crossed level equals DownLevel.
            decimal CurrValue = P.IND[CandleIndex][CurveIndex];
            int prev = Convert.ToInt32(Math.Floor(((P.IND[CandleIndex + 1][CurveIndex]) - P.ShiftRange) / P.Range));
            RangeInfo R = new RangeInfo(prev, 0.000001M, P.Range, P.ShiftRange);

            var decimal_crossed_level = R.GetCrossedLevel(CurrValue, P.LevelMargin);
            if (decimal_crossed_level != null)
            {
                return R.DownLevel == decimal_crossed_level;
            }
            return false;
        }
    }

    //UP
    //Внутри условия на кол-во срабатывания за последние N свечей
    public class GridLevelsCond_3 : IndConditionGridLevels
    {
        public GridLevelsCond_3(Config.GridLevelsParams P) : base(P)
        {
            ID = 3;
            Name = "«Индикатор» пересекает один из уровней снизу вверх не менее [K] раз за последние [M] свечей";
            TreeNodeName = "«{INDICATOR_TYPE}» пересекает один из уровней «{GRID_LEVELS_MAME}» снизу вверх не менее {NUM_OF_TIMES} раз за последние {NUM_CANDLES} свечей";
            Description = "MAX (Кол-во_пересечений_уровня_1, .., Кол-во_пересечений_уровня_N) >= [K]";
            NumOfTimes = true;
            NumCandles = true;
        }
        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            // Counts upward crossings per band index over the last P.NumCandles candles and
            // compares the busiest band with K. DefaultIfEmpty(0) turns no crossings into 0
            // instead of letting Max throw. Upward crossings at bands 2, 2 and 3 give counts 2 and
            // 1, so K = 2 is met.
            return GetCrossedLevels(P.IND, P.NumCandles, 0.000001M, P.Range, P.ShiftRange, P.LevelMargin).Where(a => a.IsUp).
                GroupBy(g => g.Index).Select(a => a.Count()).DefaultIfEmpty(0).Max() >= P.NumOfTimes;
        }
    }
}
