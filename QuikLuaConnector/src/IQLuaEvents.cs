/*
 * Events the connector raises, each typed by a delegate from EventHandlers. Subscribers receive
 * the parsed record for order, trade, limit, quote, transaction reply, parameter, data source and
 * other updates.
 */
namespace QuikLuaConnector
{
    public interface IQLuaEvents
    {
        /// <summary>
        /// OnCleanUp, OnConnected, OnDisconnected and OnClose use VoidHandler and pass no data.
        /// </summary>
        event VoidHandler OnCleanUp;
        event QuoteHandler OnQuote;
        event OrderHandler OnOrder;
        event StopOrderHandler OnStopOrder;
        event DepoLimitDeleteHandler OnDepoLimitDelete;
        event DepoLimitHandler OnDepoLimit;
        event MoneyLimitDeleteHandler OnMoneyLimitDelete;
        event MoneyLimitHandler OnMoneyLimit;
        event TradeHandler OnTrade;
        event OnFirmHandler OnFirm;
        event VoidHandler OnConnected;
        event VoidHandler OnDisconnected;
        event VoidHandler OnClose;
        event AllTradeHandler OnAllTrade;
        event TransReplyHandler OnTransReply;
        event StopHandler OnStop;
        event AccountBalanceHandler OnAccountBalance;
        event AccountPositionHandler OnAccountPosition;
        event NegDealHandler OnNegDeal;
        event NegTradeHandler OnNegTrade;
        event FuturesClientHoldingHandler OnFuturesClientHolding;
        /// <summary>
        /// The event name OnFuturesLimitChange differs from its delegate name FuturesLimitHandler.
        /// </summary>
        event FuturesLimitHandler OnFuturesLimitChange;
        event FuturesLimitDeleteHandler OnFuturesLimitDelete;
        event OnParamsHandler OnParam;
        event OnDataSourceHandler OnDataSource;
    }
}
