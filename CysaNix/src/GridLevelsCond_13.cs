/*
 * Condition 13 builds the band that holds the IND[0] value and is true when OutRange reports none
 * of the first NumCandles values outside it.
 */
using System;
using StrategyInterface;
using System.Linq;
using CysaNix.Config;

namespace CysaNix
{
    public class GridLevelsCond_13 : IndConditionGridLevels
    {
        public GridLevelsCond_13(GridLevelsParams P) : base(P)
        {
            ID = 13;
            Name = "«Индикатор» находится между двумя соседними уровнями «сетки уровней» последние M свечей";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} находится между двумя соседними уровнями «{GRID_LEVELS_MAME}» последние {NUM_CANDLES} свечей";
            Description = "MIN(VAL1,VAL2,VALm) > DownLevel 'И' MAX(VAL1,VAL2,VALm) < UpLevel";
            NumCandles = true;
        }

        protected override bool GetResult(ConditionIndGridLevelsParam P)
        {
            int index = Convert.ToInt32(Math.Floor((P.IND[0][CurveIndex] - P.ShiftRange) / P.Range));

            var CurrentRange = new RangeInfo(index, 0.000001M, P.Range, P.ShiftRange);
            
            // OutRange is called with a margin of 0; NumCandles of 0 gives true, since All over an
            // empty sequence is true, though IND[0] is still read first.
            return (P.IND.Take(P.NumCandles).All(a => !CurrentRange.OutRange(a.Values[CurveIndex].Value, 0)));
        }
    }
}
