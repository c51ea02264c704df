/*
 * Condition 11 walks the first NumCandles values in reverse, ending at IND[0], and at each step
 * checks whether the curve crossed the upper level of the previous sample's band. Crossed level
 * indices are collected, and the result is true when their span covers at least NumLevels levels.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using StrategyInterface;
using CysaNix.Config;

namespace CysaNix
{
    /// <summary>
    /// 11
    /// </summary>
    public class GridLevelsCond_11 : IndConditionGridLevels
    {
        public GridLevelsCond_11(GridLevelsParams P) : base(P)
        {
            ID = 11;
            Name = "«Индикатор» пересек [N] уровней вверх «сетки уровней» за последние [M] свечей";
            TreeNodeName = "«{INDICATOR_TYPE}» пересек {NUM_LEVELS} уровней вверх «{GRID_LEVELS_MAME}» за последние {NUM_CANDLES} свечей";
            Description = "";
            NumLevels = true;
            NumCandles = true;
        }

        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            var l = P.IND.Take(P.NumCandles).Reverse().ToArray();

            List<int> LevelsIndexs = new List<int>();

            int? NextLevelInd = null;
            foreach (var v in l)
            {
                int LevelInd = Convert.ToInt32(Math.Floor((v[CurveIndex] - P.ShiftRange) / P.Range));
                if (NextLevelInd != null)
                {
                    // The range is built around the previous sample's band; only a result equal to
                    // its UpLevel counts, so other results and in-band moves record nothing.
                    var Range = new RangeInfo(NextLevelInd.Value, 0.000001M, P.Range, P.ShiftRange);
                    var IsCrossed = Range.GetCrossedLevel(v[CurveIndex], P.LevelMargin);
                    if (IsCrossed != null && Range.UpLevel == IsCrossed)
                    {
                        int Index = NextLevelInd.Value + 1;
                        LevelsIndexs.Add(Index);
                        // A jump over several bands records both ends: when the crossing is
                        // reported from band 2 to band 5, this adds 3 and 5, and the span 5 − 3 +
                        // 1 = 3 still counts level 4.
                        if (LevelInd > Index)
                        {
                            // это уровень НАД текущим, значит, мы пересекли предыдущий уровень
                            LevelsIndexs.Add(LevelInd); 
                        }
                    }
                }

                NextLevelInd = LevelInd;
            }

            if (LevelsIndexs.Count > 0)
            {
                return (LevelsIndexs.Max() - LevelsIndexs.Min() + 1 >= P.NumLevels);
            }

            return false;
        }
    }
}
