/*
 * Condition 8 mirrors condition 7: it compares the level at the far end of the first NumCandles
 * values with the level of IND[0] and is true when IND[0] is at least NumLevels lower; values in
 * between are ignored.
 */
using System;
using StrategyInterface;
using System.Linq;
using CysaNix.Config;

namespace CysaNix
{
    /// <summary>
    /// 8
    /// </summary>
    public class GridLevelsCond_8 : IndConditionGridLevels
    {
        public GridLevelsCond_8(GridLevelsParams P) : base(P)
        {
            ID = 8;
            Name = "Текущее значение «Индикатора» на [N] уровней ниже, чем [M] свечей назад";
            TreeNodeName = "Текущее значение «{INDICATOR_TYPE}» на {NUM_LEVELS} уровней ниже, чем {NUM_CANDLES} свечей назад";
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

            // Example: start level 6 and end level 2 give 4, so NumLevels 4 passes.
            return StartLevelIndex - EndLevelIndex >= P.NumLevels;
        }
    }
}
