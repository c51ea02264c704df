/*
 * Lets a strategy send a StrategySignal, and get or set BlockDeal as an OpenSignal.
 */
namespace StrategyInterface
{
    public interface ITradeHelper
    {
        OpenSignal BlockDeal { get; set; }
        
        void SetSignal(StrategySignal signal);
    }
}
