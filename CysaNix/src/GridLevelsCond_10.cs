/*
 * Condition 10 turns the first NumCandles values of the curve into grid level indices and is true
 * when the level of IND[0] is at least NumLevels below the highest level among the rest.
 */
using System;
using StrategyInterface;
using System.Linq;
using CysaNix.Config;

namespace CysaNix
{
    /// <summary>
    /// 10
    /// </summary>
    public class GridLevelsCond_10 : IndConditionGridLevels
    {
        public GridLevelsCond_10(GridLevelsParams P) : base(P)
        {
            ID = 10;
            Name = "Текущее значение «Индикатора» на [N] уровней ниже, чем максимум за [M] свечей";
            TreeNodeName = "Текущее значение «{INDICATOR_TYPE}» на {NUM_LEVELS} уровней ниже, чем максимум за {NUM_CANDLES} свечей";
            Description = "";
            NumCandles = true;
            NumLevels = true;
        }

        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            // Level = floor((value − ShiftRange) / Range); Reverse puts IND[0] last, so levels [5,
            // 7, 6, 4] give Max 7 and last 4, passing NumLevels 3.
            var l = P.IND.Take(P.NumCandles).Reverse().Select(a => Convert.ToInt32(Math.Floor((a[CurveIndex] - P.ShiftRange) / P.Range))).ToArray();
            if (l.Length < 2)
                return false;

            int Max = l.Take(l.Length - 1).Max();

            int LastLevelIndex = l.Last();
            return Max - LastLevelIndex >= P.NumLevels;
        }
    }
}
