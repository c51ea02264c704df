/*
 * Helpers offered to strategies for candle time frames, and a string-to-decimal conversion.
 */
namespace StrategyInterface
{
    public interface IHelper
    {
        int GetTimeFrame(ICandleInfo[] candles);
        
        bool IsCloseBarTime(int interval, int timeFrame);
        
        decimal toDecimal(string value);
    }
}
