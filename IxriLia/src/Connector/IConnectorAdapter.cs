/*
 * Declares one terminal surface with three kinds of members: state properties with their change
 * events, event streams for orders, trades, positions, quotes, limits and parameters, and calls
 * that either query terminal tables or send transactions. Many queries come in two forms, one with
 * explicit client, account, class and security codes and one taking ISecInfo, whose fields fill
 * those codes. Commands return a transaction id rather than an order number; the outcome arrives
 * later through OnTransReply.
 */
using System;
using StrategyInterface;
using CandleInterval = QuikLuaConnector.DataStructures.CandleInterval;

namespace IxriLia.Connector
{
    /// <summary>
    /// The terminal as the program sees it: what EmulatorSupportAdapter offers and what it needs
    /// from the connector it wraps (QuikConnector).
    /// </summary>
    public interface IConnectorAdapter
    {
        /// <summary>
        /// global:: is needed because inside namespace IxriLia.Connector the bare name Connector
        /// resolves to this namespace, not to the top-level Connector namespace.
        /// </summary>
        global::Connector.ConnectorState ConnectorState { get; }
        void Start();
        void Stop();
        /// <summary>
        /// In QuikConnector this turns true once, after the first load of orders and stop orders,
        /// and CompleteAdding fires at that moment only; a subscriber added later has to check the
        /// flag instead of waiting for the event.
        /// </summary>
        bool IsCompleteAdding { get; }
        /// <summary>
        /// TerminalConnectionStateChanged carries no arguments; handlers read this property for the
        /// new value.
        /// </summary>
        bool IsTerminalConnected { get; }
        bool IsServerTimeReceived { get; }
        /// <summary>
        /// In QuikConnector this is the local clock until IsServerTimeReceived, then the last
        /// server time advanced by the local time elapsed since.
        /// </summary>
        DateTime ServerDateTime { get; }
        event Void_Handler CompleteAdding;
        event EventHandler<global::Connector.ConnectorStateChangedEventArgs> StateChanged;
        event Void_Handler TerminalConnectionStateChanged;
        event EventHandler<global::Connector.ExceptionEventArgs> ErrorException;
        event EventHandler<global::Connector.ErrorEventArgs> Error;
        event Order_Handler OnOrder;
        event StopOrder_Handler OnStopOrder;
        event Trade_Handler OnTrade;
        /// <summary>
        /// In QuikConnector raised after a trade, a security limit or a futures holding change,
        /// with the position recomputed in lots.
        /// </summary>
        event Position_Handler OnPositionChanged;
        event Quote_Handler OnQuote;
        event TransReply_Handler OnTransReply;
        event DepoLimit_Handler OnDepoLimit;
        event FuturesClientHolding_Handler OnFuturesClientHolding;
        event MoneyLimit_Handler OnMoneyLimit;
        event MoneyLimit_Handler OnMoneyLimitDelete;
        event FuturesLimit_Handler OnFuturesLimit;
        event FuturesLimit_Handler OnFuturesLimitDelete;
        event OnPrice_Handler OnPrice;
        event OnParam_Handler OnParam;
        string[] getClassesList(StrategyInterface.TradeMode Mode);
        string[] getClassSecurities(StrategyInterface.TradeMode Mode, string ClassCode);
        /// <summary>
        /// In QuikConnector a missing or unparsable value returns default(T), so 0 cannot be told
        /// apart from no value.
        /// </summary>
        T getParam<T>(string class_code, string sec_code, StrategyInterface.SecurityParams param_name);
        StrategyInterface.IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind);
        StrategyInterface.IPositionInfo getPosition(StrategyInterface.ISecInfo sec_info);
        IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code);
        StrategyInterface.IFuturesClientHolding getFuturesHolding(StrategyInterface.ISecInfo sec_info);
        IDepoLimit getDepoEx(string client_code, string account, string firmid, int limit_kind, string sec_code);
        IDepoLimit getDepoEx(ISecInfo sec_info);
        IMoneyLimit[] getMoney(string firm_id);
        IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind);
        IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode);
        ISecurityInfo getSecurityInfo(string class_code, string sec_code);
        IQuoteL2 getQuoteLevel2(string class_code, string sec_code);
        /// <summary>
        /// Subscribe, UnSubscribe, ServerSubscribe and IsSubscribed pass straight through to the
        /// order book functions of QLuaAPI in QuikConnector.
        /// </summary>
        bool SubscribeL2Quotes(string class_code, string sec_code);
        bool UnSubscribeL2Quotes(string class_code, string sec_code);
        bool ServerSubscribeL2Quotes(string class_code, string sec_code);
        bool IsSubscribedL2Quotes(string class_code, string sec_code);
        /// <summary>
        /// Only SecurityParams with a terminal parameter code are subscribed; OnParam then reports
        /// their changes.
        /// </summary>
        bool SubscribeOnParam(string class_code, string sec_code, SecurityParams[] @params);
        bool UnSubscribeOnParam(string class_code, string sec_code);
        /// <summary>
        /// Both forms return only transactions sent through this adapter instance, ordered by
        /// transaction id; the second keeps those created within last_seconds of the local clock.
        /// </summary>
        ITransactionReply[] getTransactions(string client_code, string account, string class_code, string sec_code);
        ITransactionReply[] getTransactions(ISecInfo sec_info, int last_seconds);
        ITransactionReply getTransaction(string Account, long TransID);
        ITradeAccountInfo[] getTradeAccounts(TradeMode Mode);
        ITradeAccountInfo getTradeAccount(string account_id);
        IPortfolioInfo getPortfolioInfo(string firm_id, string client_code, int limit_kind);
        IPortfolioInfoEx getPortfolioInfoEx(string firm_id, string client_code, int limit_kind);
        ITrade[] getTrades(TradeMode Mode);
        ITrade[] getTrades(string client_code, string account);
        ITrade[] getTrades(string client_code, string account, string class_code, string sec_code);
        ITrade[] getTrades(ISecInfo sec_info);
        /// <summary>
        /// Looks the order up by number in the adapter's cache and returns null when Account
        /// differs.
        /// </summary>
        IOrder getOrder(string Account, long OrderNum);
        IOrder[] getOrders(string client_code, string account, string class_code, string sec_code);
        IOrder[] getOrders(ISecInfo sec_info);
        IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code);
        IOrder[] getActiveOrders(ISecInfo sec_info);
        IStopOrder getStopOrder(string Account, long OrderNum);
        IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code);
        IStopOrder[] getStopOrders(ISecInfo sec_info);
        IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code);
        IStopOrder[] getActiveStopOrders(ISecInfo sec_info);
        /// <summary>
        /// The out error is empty on success and holds the error code name otherwise.
        /// </summary>
        IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error);
        IIndicatorValueEx[] getIndicatorValues(string indicator_id, DateTime from, DateTime to, out string error);
        int getIndicatorShift(string indicator_id, out string error);
        ICandleInfo[] getPriceCandles(string indicator_id, int count, out string Error);
        ICandleInfo[] getPriceCandles(string indicator_id, DateTime from, DateTime to, out string error);
        /// <summary>
        /// Three forms: asynchronous with cancellation and progress, asynchronous with a callback
        /// only, and a blocking form that waits for the callback's result.
        /// </summary>
        void getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<ICandleInfo[]> callback, System.Threading.CancellationToken cToken, Action<int> progress);
        void getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<ICandleInfo[]> callback);
        ICandleInfo[] getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval);
        /// <summary>
        /// Returns null when the terminal gives no result.
        /// </summary>
        IMaxBuySell CalcBuySell(string class_code, string sec_code, string client_code, string account, decimal price, Operation operation, bool is_market = false);
        IMaxBuySell CalcBuySell(ISecInfo sec_info, decimal price, Operation operation, bool is_market = false);
        /// <summary>
        /// Each SendOrder form returns the new transaction id; the order number comes later in the
        /// TransactionReply passed to OnTransReply.
        /// </summary>
        long SendOrder(string Account, string ClientCode, string ClassCode, string SecCode, Operation type, decimal price, int quantity, TransOwner Owner, string Info);
        long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string info);
        long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity);
        long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string info, object Tag);
        /// <summary>
        /// Returns the id of the KILL_ORDER transaction, not a success flag.
        /// </summary>
        long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum);
        long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason);
        long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag);
        /// <summary>
        /// Sends one kill transaction per active order and returns nothing, so the ids are not
        /// available to the caller.
        /// </summary>
        void KillAllOrders(string client_code, string account, string class_code, string sec_code);
        void KillAllOrders(string client_code, string account, string class_code, string sec_code, TransOwner owner, string reason);
        void KillAllOrders(ISecInfo sec_info);
        void KillAllOrders(ISecInfo sec_info, TransOwner owner, string reason);
        /// <summary>
        /// In QuikConnector expiry_today selects TODAY or GTC, while the DateTime overloads send
        /// the given date instead.
        /// </summary>
        long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true);
        long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true);
        long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true);
        long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true);
        /// <summary>
        /// The ISettings form reads offset, spread and expiry from the settings object instead of
        /// taking them as arguments.
        /// </summary>
        long NewStopOrder(ISettings sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled = true);
        /// <summary>
        /// Returns the KILL_STOP_ORDER transaction id.
        /// </summary>
        long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum);
        long KillStopOrder(ISecInfo sec_info, long OrderNum, TransOwner Owner, string Reason);
        long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason);
        long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag);
        void KillAllStopOrders(string client_code, string account, string class_code, string sec_code);
        void KillAllStopOrders(ISecInfo sec_info);
        void KillAllStopOrders(ISecInfo sec_info, TransOwner Owner, string Reason);
    }
}
