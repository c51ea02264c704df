/*
 * Condition 1001 holds when the chosen line is strictly lower at CandleIndex than at CandleIndex +
 * 1. The base receives CandleIndex + 2, one past the deepest offset read.
 */
using StrategyInterface;

namespace CysaNix.IndConditionUniversal
{
    /// <summary>
    /// Линия направлена вниз
    /// </summary>
    public class IndCondition_1001 : IndCondition
    {
        public IndCondition_1001( IndicatorType Indicator, int CustomIndicatorID, int CandleIndex, int CurveIndex ) : base( Indicator, CustomIndicatorID, CandleIndex, CurveIndex, CandleIndex + 2 )
        {
            ID = 1001;
            Name = "Линия «Индикатора» направлена вниз";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} направлена вниз";
            Description = "Indicator[ i ] < Indicator[ i+1 ]";
            ExceptIndicators = new IndicatorType[ ] { IndicatorType.BarPriceOfPriceGraph, IndicatorType.CandleChart };
        }

        public override bool GetResult( ConditionIndParam P )
        {
            // Equal values give false. For example, 1.20 against 1.25 gives true.
            if( P.IND[ CandleIndex ][ CurveIndex ] < P.IND[ CandleIndex + 1 ][ CurveIndex ] )
                return true;

            return false;
        }
    }
}
