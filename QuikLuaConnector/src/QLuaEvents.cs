/*
 * Holds the terminal callback events and, for each bridge callback, an internal method that raises
 * the matching event. QLuaService calls those methods one at a time on its callback worker thread,
 * so subscribers run there, synchronously and in the order they subscribed, and a slow handler
 * delays every later callback. Each raiser reads the delegate once through ?.Invoke, so it does
 * nothing when there is no subscriber, and a handler added or removed during a raise takes effect
 * only at the next one.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Terminal callbacks. QLuaService raises them one at a time on its callback worker thread.
    /// </summary>
    internal class QLuaEvents : IQLuaEvents
    {
        /// <summary>
        /// OnCleanUp, OnConnected, OnDisconnected and OnClose carry no data, so they share
        /// VoidHandler.
        /// </summary>
        public event VoidHandler OnCleanUp;
        public event QuoteHandler OnQuote;
        public event OrderHandler OnOrder;
        public event StopOrderHandler OnStopOrder;
        public event DepoLimitDeleteHandler OnDepoLimitDelete;
        public event DepoLimitHandler OnDepoLimit;
        public event MoneyLimitDeleteHandler OnMoneyLimitDelete;
        public event MoneyLimitHandler OnMoneyLimit;
        public event TradeHandler OnTrade;
        public event OnFirmHandler OnFirm;
        public event VoidHandler OnConnected;
        public event VoidHandler OnDisconnected;
        public event VoidHandler OnClose;
        public event AllTradeHandler OnAllTrade;
        public event TransReplyHandler OnTransReply;
        public event StopHandler OnStop;
        public event AccountBalanceHandler OnAccountBalance;
        public event AccountPositionHandler OnAccountPosition;
        public event NegDealHandler OnNegDeal;
        public event NegTradeHandler OnNegTrade;
        public event FuturesClientHoldingHandler OnFuturesClientHolding;
        public event FuturesLimitHandler OnFuturesLimitChange;
        public event FuturesLimitDeleteHandler OnFuturesLimitDelete;
        public event OnParamsHandler OnParam;
        public event OnDataSourceHandler OnDataSource;

        /// <summary>
        /// A handler that throws stops the handlers after it in the list, and the exception reaches
        /// whoever called the raiser, here the callback worker.
        /// </summary>
        internal void OnAllTradeCall(AllTrade allTrade) { OnAllTrade?.Invoke(allTrade); }
        internal void OnCleanUpCall() { OnCleanUp?.Invoke(); }
        internal void OnCloseCall() { OnClose?.Invoke(); }
        internal void OnConnectedCall() { OnConnected?.Invoke(); }
        internal void OnDataSourceCall(CandleInfoEx candle) { OnDataSource?.Invoke(candle); }
        internal void OnDepoLimitCall(DepoLimit depolimit) { OnDepoLimit?.Invoke(depolimit); }
        internal void DepoLimitDeleteCall(DepoLimitDelete dlimitdelete) { OnDepoLimitDelete?.Invoke(dlimitdelete); }
        internal void OnDisconnectedCall() { OnDisconnected?.Invoke(); }
        internal void OnFirmCall(FirmInfo firm) { OnFirm?.Invoke(firm); }
        internal void OnFuturesClientHoldingCall(FuturesClientHolding fch) { OnFuturesClientHolding?.Invoke(fch); }
        internal void OnFuturesLimitChangeCall(FuturesLimit fl) { OnFuturesLimitChange?.Invoke(fl); }
        internal void OnFuturesLimitDeleteCall(FuturesLimitDelete fldel) { OnFuturesLimitDelete?.Invoke(fldel); }
        internal void OnMoneyLimitCall(MoneyLimit moneylimit) { OnMoneyLimit?.Invoke(moneylimit); }
        internal void OnMoneyLimitDeleteCall(MoneyLimitDelete mlimitdelete) { OnMoneyLimitDelete?.Invoke(mlimitdelete); }
        internal void OnOrderCall(Order order) { OnOrder?.Invoke(order); }
        internal void OnParamCall(OnParamsResult prm) { OnParam?.Invoke(prm); }
        internal void OnQuoteCall(QuoteLevel2 quotes) { OnQuote?.Invoke(quotes); }
        internal void OnStopCall(int signal) { OnStop?.Invoke(signal); }
        internal void OnStopOrderCall(StopOrder order) { OnStopOrder?.Invoke(order); }
        internal void OnTradeCall(Trade trade) { OnTrade?.Invoke(trade); }
        /// <summary>
        /// TransactionHelper.sendSyncTransaction subscribes only while it waits for one transaction
        /// and matches on TransID, so every reply reaches every waiting caller, and each caller
        /// keeps only its own.
        /// </summary>
        internal void OnTransReplyCall(TransactionReply transReply) { OnTransReply?.Invoke(transReply); }
    }
}
