/*
 * Lists the kinds of stop order; None comes first, so it is value 0 and an unset field reads None.
 */
namespace StrategyInterface
{
    /// <summary>
    /// Kind of a stop order.
    /// </summary>
    public enum StopOrderType
    {
        None,
        StopLimit,
        TakeProfit,
        TakeProfitAndStopLimit,
        WithLinkedLimitOrder,
        ConditionForAnotherTool,
        TakeProfitActiveOrder,
        StopLimitActiveOrder,
        TrailingStop,
        IfDoneSO
    }
}
