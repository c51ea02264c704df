/*
 * Declares the trading contract that modules use, which extends IChainsSupport, and the
 * ModuleState values a module can be in. Every member of IModuleTradeHelper takes a TransOwner as
 * its first argument. It covers plain, iceberg, ladder and stop orders, cancelling them, and
 * closing a position. Most order kinds come as a set of overloads, from a short form to one that
 * spells out every setting.
 */
using StrategyInterface;

namespace IxriLia.Modules
{
    public interface IModuleTradeHelper : IChainsSupport
    {
        long SendOrder(TransOwner Owner, Operation type, decimal price, int quantity, string Info);
        /// <summary>
        /// Adds an object Tag to the five-argument form. Unlike the algo-order overloads, Tag has
        /// no default here and must be passed.
        /// </summary>
        long SendOrder(TransOwner Owner, Operation type, decimal price, int quantity, string Info, object Tag);

        /// <summary>
        /// Shortest iceberg form, using only price, quantity and an IsOpen flag. Tag defaults to
        /// null, so callers may leave it out.
        /// </summary>
        long SendIcebergOrder(TransOwner Owner, Operation Operation, decimal Price, int Quantity, bool IsOpen, object Tag = null);
        /// <summary>
        /// Takes explicit IAlgoOrderIcebergPart pieces and an IcebergDelay instead of a single
        /// price and quantity.
        /// </summary>
        long SendIcebergOrder(TransOwner Owner, Operation Operation, IAlgoOrderIcebergPart[] Parts, int IcebergDelay, object Tag = null);
        /// <summary>
        /// Fullest iceberg form, with visible quantity, lot scatter, price scatter and delay as
        /// separate arguments.
        /// </summary>
        long SendIcebergOrder(TransOwner Owner, Operation Operation, decimal Price, int Quantity, int IcebergVisibleQuantity, decimal IcebergLotsScatter, decimal IcebergPricesScatter, int IcebergDelay, object Tag = null);

        long SendLadderOrder(TransOwner Owner, Operation Operation, decimal Price, int Quantity, bool IsOpen, object Tag = null);
        /// <summary>
        /// Takes explicit IAlgoOrderLadderPart pieces with a direction and the
        /// InstantlyCreateOrders flag.
        /// </summary>
        long SendLadderOrder(TransOwner Owner, Operation Operation, IAlgoOrderLadderPart[] Parts, LadderDirection Direction, bool InstantlyCreateOrders, object Tag = null);
        /// <summary>
        /// Fullest ladder form, with first-level quantity, a lots multiplier and its type, a step
        /// and an indent that each have an AlgoOrderUnit, and a direction.
        /// </summary>
        long SendLadderOrder(TransOwner Owner, Operation Operation, decimal Price, int Quantity, int LadderFirstLevelQuantity, decimal LadderLotsMultiplier, LadderLotsMultiplierType LadderLotsMultiplierType,
            decimal LadderStepValue, AlgoOrderUnit LadderStepUnits, decimal LadderOrdersIndentValue, AlgoOrderUnit LadderOrdersIndentUnits, LadderDirection Direction,
            bool InstantlyCreateOrders, object Tag = null);

        /// <summary>
        /// KillOrder returns a long, while KillAlgoOrder returns a bool, so callers handle the two
        /// results differently.
        /// </summary>
        long KillOrder(TransOwner Owner, long OrderNum, string Reason);
        long KillOrder(TransOwner Owner, long OrderNum, string Reason, object Tag);
        bool KillAlgoOrder(TransOwner Owner, long OrderNumber, string Reason);
        void KillAllOrders(TransOwner Owner, string Reason);
        void KillAllAlgoOrders(TransOwner Owner, string Reason);

        /// <summary>
        /// The three NewStopOrder overloads differ in expiry: a bool expiry_today, an explicit
        /// DateTime, or no expiry at all, which also drops the offset and spread arguments.
        /// </summary>
        long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice,
            decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today, bool kill_if_linked_order_partly_filled);
        long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice,
            decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, System.DateTime expiry_date, bool kill_if_linked_order_partly_filled);
        long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice,
            decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled);
        /// <summary>
        /// Takes the number of the stop order to replace and a full new set of its parameters, and
        /// reports the outcome as a bool.
        /// </summary>
        bool ReplaceStopOrder(TransOwner Owner, long ReplaceOrdNum, StopOrderType StopType, Operation Operation, decimal Price, decimal StopPrice, decimal TakePrice, int Quantity,
            decimal Offset, bool OffsetIsPercent, decimal Spread, bool SpreadIsPercent, System.DateTime ExpiryDate, bool Kill_if_linked_order_partly_filled, string Reason);
        bool ReplaceStopOrder(TransOwner Owner, long ReplaceOrdNum, StopOrderType StopType, Operation Operation, decimal Price, decimal StopPrice, decimal TakePrice, int Quantity,
            bool Kill_if_linked_order_partly_filled, string Reason);
        long KillStopOrder(TransOwner Owner, long OrderNum, string Reason);
        long KillStopOrder(TransOwner Owner, long OrderNum, string Reason, object Tag);
        void KillAllStopOrders(TransOwner Owner, string Reason);

        /// <summary>
        /// Reverse and ReverseQuantity default to false and 0, so a plain call needs only the owner
        /// and a reason.
        /// </summary>
        bool TryClosePosition(TransOwner Owner, string Reason, bool Reverse = false, int ReverseQuantity = 0);
    }

    public enum ModuleState
    {
        /// <summary>
        /// Активен в обычном режиме
        /// </summary>
        Active,

        /// <summary>
        /// Выключен, не может быть активирован
        /// </summary>
        Disabled,

        /// <summary>
        /// Ошибка, можно активировать
        /// </summary>
        Error,

        /// <summary>
        /// Фатальная ошибка и модуль не может быть активирован
        /// </summary>
        FatalError,
    }
}
