/*
 * Condition 1003 holds when the value at CandleIndex + 1 is strictly above both neighbours,
 * CandleIndex and CandleIndex + 2, forming a local high. The base receives CandleIndex + 3, one
 * past the deepest offset read. BarPriceOfPriceGraph and CandleChart are excluded.
 */
using StrategyInterface;

namespace CysaNix.IndConditionUniversal
{
    /// <summary>
    /// Линия изменила направление сверху вниз
    /// </summary>
    public class IndCondition_1003 : IndCondition
    {
        public IndCondition_1003( IndicatorType Indicator, int CustomIndicatorID, int CandleIndex, int CurveIndex ) : base( Indicator, CustomIndicatorID, CandleIndex, CurveIndex, CandleIndex + 3 )
        {
            ID = 1003;
            Name = "Линия «Индикатора» изменила направление сверху вниз";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} изменила направление сверху вниз";
            Description = "Indicator[ i ] < Indicator[ i+1 ] 'И' Indicator[ i+1 ] > Indicator[ i+2 ]";
            ExceptIndicators = new IndicatorType[ ] { IndicatorType.BarPriceOfPriceGraph, IndicatorType.CandleChart };
        }

        public override bool GetResult( ConditionIndParam P )
        {
            // Values 3, 5, 4 at offsets 0, 1, 2 give true. Values 3, 5, 5 give false because the
            // second test is strict.
            if( P.IND[ CandleIndex ][ CurveIndex ] < P.IND[ CandleIndex + 1 ][ CurveIndex ] && P.IND[ CandleIndex + 1 ][ CurveIndex ] > P.IND[ CandleIndex + 2 ][ CurveIndex ] )
                return true;

            return false;
        }
    }
}
