/*
 * Lists the icons a strategy button can show, and S_Button.Icon holds one of them.
 */
namespace StrategyInterface
{
    /// <summary>
    /// Icon of a strategy button; Null means no icon.
    /// </summary>
    public enum ButtonIcon
    {
        /// <summary>
        /// Null comes first, so it is the default value of ButtonIcon. An S_Button whose Icon is
        /// never set therefore carries Null.
        /// </summary>
        Null,
        down,
        left,
        right,
        up,
        block,
        buy,
        buyClose,
        buyMarket,
        buttonAdd,
        buttonClose,
        buttonHelp,
        buttonInfo,
        buttonOff,
        buttonOn,
        buttonSettings,
        closeAll,
        downCircleBlue,
        downCircleGreen,
        downCircleRed,
        error,
        frontBuy,
        frontSell,
        info,
        killAlgoOrders,
        killAll,
        killAllOrders,
        killStop,
        newOrder,
        newStop,
        plus,
        refresh,
        reverse,
        save,
        sell,
        sellClose,
        sellMarket,
        takeSpread,
        tick,
        undo,
        upCircleBlue,
        upCircleGreen,
        upCircleRed,
        waiting,
        warning
    }
}
