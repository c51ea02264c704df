/*
 * Condition 9 mirrors condition 10: it is true when the level of IND[0] is at least NumLevels
 * above the lowest level among the other first NumCandles values.
 */
using System;
using StrategyInterface;
using System.Linq;
using CysaNix.Config;

namespace CysaNix
{
    /// <summary>
    /// 9
    /// </summary>
    public class GridLevelsCond_9 : IndConditionGridLevels
    {
        public GridLevelsCond_9(GridLevelsParams P) : base(P)
        {
            ID = 9;
            Name = "Текущее значение «Индикатора» на [N] уровней выше, чем минимум за [M] свечей";
            TreeNodeName = "Текущее значение «{INDICATOR_TYPE}» на {NUM_LEVELS} уровней выше, чем минимум за {NUM_CANDLES} свечей";
            Description = "";
            NumCandles = true;
            NumLevels = true;
        }

        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            var l = P.IND.Take(P.NumCandles).Reverse().Select(a => Convert.ToInt32(Math.Floor((a[CurveIndex] - P.ShiftRange) / P.Range))).ToArray();
            if (l.Length < 2)
                return false;

            // IND[0] is last after Reverse and is left out of the minimum; levels [3, 1, 2, 4]
            // give Min 1 and 4 − 1 = 3.
            int Min = l.Take(l.Length - 1).Min();

            return l.Last() - Min >= P.NumLevels;
        }
    }
}
