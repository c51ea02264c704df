/*
 * Condition 12 mirrors condition 11 for downward moves: it walks the first NumCandles values in
 * reverse, ending at IND[0], collects the level indices crossed on the way down and is true when
 * their span covers at least NumLevels levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StrategyInterface;
using CysaNix.Config;

namespace CysaNix
{
    /// <summary>
    /// 12
    /// </summary>
    public class GridLevelsCond_12 : IndConditionGridLevels
    {
        public GridLevelsCond_12(GridLevelsParams P) : base(P)
        {
            ID = 12;
            Name = "«Индикатор» пересек [N] уровней вниз «сетки уровней» за последние [M] свечей";
            TreeNodeName = "«{INDICATOR_TYPE}» пересек {NUM_LEVELS} уровней вниз «{GRID_LEVELS_MAME}» за последние {NUM_CANDLES} свечей";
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
                    // Only a crossing reported as the DownLevel of the previous sample's band
                    // counts; the recorded index is that band's own index, not index + 1 as in the
                    // upward case.
                    var Range = new RangeInfo(NextLevelInd.Value, 0.000001M, P.Range, P.ShiftRange);
                    var IsCrossed = Range.GetCrossedLevel(v[CurveIndex], P.LevelMargin);
                    if (IsCrossed != null && Range.DownLevel == IsCrossed)
                    {
                        int Index = NextLevelInd.Value;
                        LevelsIndexs.Add(Index);
                        // A fall over several bands records both ends: from band 5 to band 2 this
                        // adds 5 and 3, and 5 − 3 + 1 = 3 levels also covers 4.
                        if (LevelInd + 1 < Index)
                        {
                            // это уровень ПОД текущим, значит, мы пересекли предыдущий уровень
                            LevelsIndexs.Add(LevelInd + 1); 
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
