/*
 * Gives a strategy one object for signals and order management by forwarding every call. Signal
 * display, signal setting and the deal-blocking flag go to the StrategyModule. Order, algo-order
 * and stop-order calls go to the IModuleTradeHelper, with TransOwner.Strategy added as the first
 * argument so the module helper receives each request tagged with that owner. No trading state is
 * held here beyond the three references set in the constructor.
 */
using System;
using StrategyInterface;
using IxriLia.Modules;

namespace IxriLia.Strategy
{
    public class StrategyTradeHelper : ITradeHelper
    {
        /// <summary>
        /// Settings reads SM.Settings on each access, so it reflects whatever the manager holds at
        /// that moment rather than a value captured at construction.
        /// </summary>
        IxriLia.Modules.SettingsManager SM;
        IxriLia.Modules.StrategyModule Module;
        ISettingsExtended Settings { get { return SM.Settings; } }
        IModuleTradeHelper Trade;
        /// <summary>
        /// References are stored without null checks, so a null argument only fails with a
        /// NullReferenceException at the first call that needs it.
        /// </summary>
        public StrategyTradeHelper(IxriLia.Modules.SettingsManager SM, IxriLia.Modules.StrategyModule Module, IModuleTradeHelper Trade)
        {
            this.SM = SM;
            this.Module = Module;
            this.Trade = Trade;
        }
        #region Блокировка новых сделок

        /// <summary>
        /// Both getter and setter go straight to Module.BlockDeal, so a value set through this
        /// helper is the same one the module and any other holder of it see.
        /// </summary>
        public OpenSignal BlockDeal { get { return Module.BlockDeal; } set { Module.BlockDeal = value; } }
        #endregion
        #region Работа с сигналами
        public void SetSignal(StrategySignal signal)
        {
            Module.SetSignal(signal);
        }
        /// <summary>
        /// Wraps the open and close pair in a StrategySignal and goes through the single-argument
        /// overload, so both forms reach Module.SetSignal the same way.
        /// </summary>
        public void SetSignal(OpenSignal Open, CloseSignal Close)
        {
            this.SetSignal(new StrategySignal(Open, Close));
        }
        public void ShowSignal(StrategySignal signal)
        {
            // An empty string, not null, is passed as the reason when none is given.
            this.ShowSignal(signal, String.Empty);
        }
        public void ShowSignal(StrategySignal signal, string reason)
        {
            Module.ShowSignal(signal, reason);
        }
        #endregion
        #region Обычные заявки
        public long SendOrder(Operation type, decimal price, int quantity, string Info)
        {
            // The return value is whatever Trade.SendOrder returns; the Info text is passed
            // through unchanged.
            return Trade.SendOrder(TransOwner.Strategy, type, price, quantity, Info);
        }
        #endregion
        #region Заявки-айсберги
        public long SendIcebergOrder(Operation Operation, decimal Price, int Quantity, bool IsOpen)
        {
            // Each iceberg and ladder overload adds TransOwner.Strategy first and passes null as
            // the final argument to the matching Trade overload.
            return this.Trade.SendIcebergOrder(TransOwner.Strategy, Operation, Price, Quantity, IsOpen, null);
        }
        public long SendIcebergOrder(Operation Operation, IAlgoOrderIcebergPart[] Parts, int IcebergDelay)
        {
            return this.Trade.SendIcebergOrder(TransOwner.Strategy, Operation, Parts, IcebergDelay, null);
        }
        public long SendIcebergOrder(Operation Operation, decimal Price, int Quantity,
            int IcebergVisibleQuantity, decimal IcebergLotsScatter, decimal IcebergPricesScatter, int IcebergDelay)
        {
            // The caller gives the visible quantity, scatter of lots and prices, and delay
            // explicitly here, while the short overload above passes only IsOpen in their place.
            return this.Trade.SendIcebergOrder(TransOwner.Strategy, Operation, Price, Quantity,
            IcebergVisibleQuantity, IcebergLotsScatter, IcebergPricesScatter, IcebergDelay, null);
        }
        #endregion
        #region Заявки-лесенки
        public long SendLadderOrder(Operation Operation, decimal Price, int Quantity, bool IsOpen)
        {
            return this.Trade.SendLadderOrder(TransOwner.Strategy, Operation, Price, Quantity, IsOpen, null);
        }
        
        public long SendLadderOrder(Operation Operation, IAlgoOrderLadderPart[] Parts, LadderDirection Direction, bool InstantlyCreateOrders)
        {
            return this.Trade.SendLadderOrder(TransOwner.Strategy, Operation, Parts, Direction, InstantlyCreateOrders, null);
        }
        public long SendLadderOrder(Operation Operation, decimal Price, int Quantity, int LadderFirstLevelQuantity,
            decimal LadderLotsMultiplierValue, LadderLotsMultiplierType LadderLotsMultiplierType, decimal LadderStepValue, AlgoOrderUnit LadderStepUnits,
            decimal LadderOrdersIndentValue, AlgoOrderUnit LadderOrdersIndentUnits, LadderDirection Direction, bool InstantlyCreateOrders)
        {
            // All twelve ladder settings are forwarded in the same order, with TransOwner.Strategy
            // added in front and null added at the end.
            return this.Trade.SendLadderOrder(TransOwner.Strategy, Operation, Price, Quantity, LadderFirstLevelQuantity, LadderLotsMultiplierValue, LadderLotsMultiplierType,
                              LadderStepValue, LadderStepUnits, LadderOrdersIndentValue, LadderOrdersIndentUnits, Direction, InstantlyCreateOrders, null);
        }
        #endregion

        public long KillOrder(long OrderNum, string Reason)
        {
            // Every cancel method passes TransOwner.Strategy with the order number or reason, and
            // returns Trade's result unchanged where there is one.
            return Trade.KillOrder(TransOwner.Strategy, OrderNum, Reason);
        }

        public bool KillAlgoOrder(long OrderNumber, string Reason)
        {
            return Trade.KillAlgoOrder(TransOwner.Strategy, OrderNumber, Reason);
        }
        public void KillAllOrders(string Reason)
        {
            Trade.KillAllOrders(TransOwner.Strategy, Reason);
        }
        public void KillAllAlgoOrders(string Reason)
        {
            Trade.KillAllAlgoOrders(TransOwner.Strategy, Reason);
        }
        #region Стоп-заявки
        /// <summary>
        /// This overload sets expiry with the expiry_today flag; the next one takes an explicit
        /// expiry_date instead, and the third passes no offset, spread or expiry.
        /// </summary>
        public long NewStopOrder(
            StopOrderType StopType,
            Operation type,
            decimal price,
            decimal stopprice,
            decimal takeprice,
            int quantity,
            decimal offset,
            bool offset_is_percent,
            decimal spread,
            bool spread_is_percent,
            bool expiry_today,
            bool kill_if_linked_order_partly_filled
)
        {
            return Trade.NewStopOrder(TransOwner.Strategy,
                StopType,
                type, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, kill_if_linked_order_partly_filled);
        }
        public long NewStopOrder(
            StopOrderType StopType,
            Operation type,
            decimal price,
            decimal stopprice,
            decimal takeprice,
            int quantity,
            decimal offset,
            bool offset_is_percent,
            decimal spread,
            bool spread_is_percent,
            DateTime expiry_date,
            bool kill_if_linked_order_partly_filled)
        {
            // Arguments are forwarded in declaration order, so a Trade.NewStopOrder signature that
            // ordered them differently would silently swap values of the same type, such as offset
            // and spread.
            return Trade.NewStopOrder(TransOwner.Strategy, StopType, type, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
        }

        public long NewStopOrder(
            StopOrderType StopType,
            Operation type,
            decimal price,
            decimal stopprice,
            decimal takeprice,
            int quantity,
            bool kill_if_linked_order_partly_filled)
        {
            return Trade.NewStopOrder(TransOwner.Strategy, StopType, type, price, stopprice, takeprice, quantity, kill_if_linked_order_partly_filled);
        }
        /// <summary>
        /// The full form forwards offset, spread and expiry date to Trade; the shorter overload
        /// below passes only prices, quantity, the kill flag and the reason.
        /// </summary>
        public bool ReplaceStopOrder(long ReplaceOrdNum, StopOrderType StopType, Operation Operation, decimal Price, decimal StopPrice,
            decimal TakePrice, int Quantity, decimal Offset, bool OffsetIsPercent,
            decimal Spread, bool SpreadIsPercent, DateTime ExpiryDate, bool Kill_if_linked_order_partly_filled, string Reason)
        {
            return Trade.ReplaceStopOrder(TransOwner.Strategy, ReplaceOrdNum, StopType, Operation, Price, StopPrice,
            TakePrice, Quantity, Offset, OffsetIsPercent,
            Spread, SpreadIsPercent, ExpiryDate, Kill_if_linked_order_partly_filled, Reason);
        }
        public bool ReplaceStopOrder(long ReplaceOrdNum, StopOrderType StopType, Operation Operation, decimal Price, decimal StopPrice,
            decimal TakePrice, int Quantity, bool Kill_if_linked_order_partly_filled, string Reason)
        {
            return Trade.ReplaceStopOrder(TransOwner.Strategy, ReplaceOrdNum, StopType, Operation, Price, StopPrice,
            TakePrice, Quantity,  Kill_if_linked_order_partly_filled, Reason);
        }

        public long KillStopOrder(long OrderNum, string Reason)
        {
            return Trade.KillStopOrder(TransOwner.Strategy, OrderNum, Reason);
        }
        public void KillAllStopOrders(string Reason)
        {
            // Like KillAllOrders and KillAllAlgoOrders, this returns nothing, so the caller cannot
            // learn from it how many stop orders were removed.
            Trade.KillAllStopOrders(TransOwner.Strategy, Reason);
        }
        #endregion

    }
}
