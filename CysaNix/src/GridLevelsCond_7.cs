/*
 * Condition 7 compares the level at the far end of the first NumCandles values with the level of
 * IND[0] and is true when IND[0] is at least NumLevels higher; values in between are ignored.
 */
using System;
using StrategyInterface;
using System.Linq;
using CysaNix.Config;

namespace CysaNix
{
    /// <summary>
    /// 7
    /// </summary>
    public class GridLevelsCond_7 : IndConditionGridLevels
    {
        public GridLevelsCond_7(GridLevelsParams P) : base(P)
        {
            ID = 7;
            Name = "Текущее значение «Индикатора» на [N] уровней выше, чем [M] свечей назад";
            TreeNodeName = "Текущее значение «{INDICATOR_TYPE}» на {NUM_LEVELS} уровней выше, чем {NUM_CANDLES} свечей назад";
            Description = "";
            NumCandles = true;
            NumLevels = true;
        }

        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            var l = P.IND.Take(P.NumCandles).Reverse().ToArray();
            if (l.Length < 2)
                return false;

            int StartLevelIndex = Convert.ToInt32(Math.Floor((l[0][CurveIndex] - P.ShiftRange) / P.Range));
            int EndLevelIndex = Convert.ToInt32(Math.Floor((l.Last()[CurveIndex] - P.ShiftRange) / P.Range));

            // Example: start level 4 and end level 7 give 3, so NumLevels 3 passes and 4 fails.
            return EndLevelIndex - StartLevelIndex >= P.NumLevels;
        }
    }
}
