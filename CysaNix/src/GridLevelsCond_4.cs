/*
 * Condition 4 counts, per level index, the downward crossings (IsUp false) that GetCrossedLevels
 * reports over NumCandles values, and is true when any single level reaches NumOfTimes.
 */
using System;
using StrategyInterface;
using CysaNix.Config;
using System.Linq;

namespace CysaNix
{
    public class GridLevelsCond_4 : IndConditionGridLevels
    {
        public GridLevelsCond_4(GridLevelsParams P) : base(P)
        {
            ID = 4;
            Name = "«Индикатор» пересекает один из уровней сверху вниз не менее [K] раз за последние [M] свечей";
            TreeNodeName = "«{INDICATOR_TYPE}» пересекает один из уровней «{GRID_LEVELS_MAME}» сверху вниз не менее {NUM_OF_TIMES} раз за последние {NUM_CANDLES} свечей";
            Description = "MAX (Кол-во_пересечений_уровня_1, .., Кол-во_пересечений_уровня_N) >= [K]";
            NumOfTimes = true;
            NumCandles = true;
        }
        
        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            // DefaultIfEmpty(0) keeps Max from throwing when there are no downward crossings;
            // crossings at indices 3, 3, 5 give counts 2 and 1, so NumOfTimes 2 passes.
            return GetCrossedLevels(P.IND, P.NumCandles , 0.000001M, P.Range, P.ShiftRange, P.LevelMargin).Where(a => a.IsUp == false).GroupBy(g => g.Index).Select(a => a.Count()).DefaultIfEmpty(0).Max() >= P.NumOfTimes;
        }
    }
}
