/*
 * Condition 6 mirrors condition 5 against the upper boundary: LevelIndex is one above the band
 * index of IND[0], and among the crossings GetCrossedLevels reports none may have an Index above
 * it, while that Index must be crossed both upward and downward.
 */
using System;
using System.Linq;
using StrategyInterface;
using CysaNix.Config;

namespace CysaNix
{
    public class GridLevelsCond_6 : IndConditionGridLevels
    {
        public GridLevelsCond_6(GridLevelsParams P) : base(P)
        {
            ID = 6;
            Name = "«Индикатор» отбивается вниз от текущего верхнего уровня за последние [M] свечей";
            TreeNodeName = "«{INDICATOR_TYPE}» отбивается вниз от текущего верхнего уровня «{GRID_LEVELS_MAME}» за последние {NUM_CANDLES} свечей";
            Description = "";
            NumCandles = true;
        }

        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            // Example: Range 10, ShiftRange 0 and IND[0] = 47 give band 4 and LevelIndex 5.
            int LevelIndex = 1 + Convert.ToInt32(Math.Floor((P.IND[0][CurveIndex] - P.ShiftRange) / P.Range));

            var l = GetCrossedLevels(P.IND, P.NumCandles, 0.000001M, P.Range, P.ShiftRange, P.LevelMargin);

            if (l.Count < 2)
                return false; // уровней нет, или пересеченный уровень всего один

            if (l.Any(a => a.Index > LevelIndex))
                return false; // были пересечения попавшихся уровней выше

            // The two direction checks can be met in either order.
            if (l.Any(a => a.Index == LevelIndex && a.IsUp == true) == false)
                return false;

            if (l.Any(a => a.Index == LevelIndex && a.IsUp == false) == false)
                return false;

            return true;
        }
    }
}
