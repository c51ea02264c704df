/*
 * Condition 5 takes the band index of IND[0] and checks the crossings GetCrossedLevels reports
 * over NumCandles values: none may have a Level below that index, and that Level must have been
 * crossed both downward and upward.
 */
using System;
using System.Linq;
using StrategyInterface;
using CysaNix.Config;

namespace CysaNix
{
    public class GridLevelsCond_5 : IndConditionGridLevels
    {
        public GridLevelsCond_5(GridLevelsParams P) : base(P)
        {
            ID = 5;
            Name = "«Индикатор» отбивается вверх от текущего нижнего уровня за последние [M] свечей";
            TreeNodeName = "«{INDICATOR_TYPE}» отбивается вверх от текущего нижнего уровня «{GRID_LEVELS_MAME}» за последние {NUM_CANDLES} свечей";
            Description = "";
            NumCandles = true;
        }

        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            int LevelIndex = Convert.ToInt32(Math.Floor((P.IND[0][CurveIndex] - P.ShiftRange) / P.Range));

            var l = GetCrossedLevels(P.IND, P.NumCandles, 0.000001M, P.Range, P.ShiftRange, P.LevelMargin);

            // Fewer than two crossings cannot hold both directions.
            if (l.Count < 2)
                return false; // уровней нет, или пересеченный уровень всего один

            if (l.Any(a => a.Level < LevelIndex))
                return false; // были пересечения попавшихся уровней нижже

            // With IND[0] in band 4, one down and one up crossing at Level 4 pass in either order,
            // while any crossing at Level 3 fails.
            if (l.Any(a => a.Level == LevelIndex && a.IsUp == false) == false)
                return false;

            if (l.Any(a => a.Level == LevelIndex && a.IsUp == true) == false)
                return false;

            return true;
        }
    }
}
