/*
 * Delegate types for the connector's events, each taking the single parsed record its event
 * delivers. IQLuaEvents declares its events with these types. VoidHandler serves the events that
 * carry no payload.
 */
using QuikLuaConnector.DataStructures;
using System;

namespace QuikLuaConnector
{
    public delegate void VoidHandler();
    public delegate void OrderHandler(Order order);
    public delegate void StopOrderHandler(StopOrder order);
    public delegate void TradeHandler(Trade trade);
    public delegate void DepoLimitDeleteHandler(DepoLimitDelete dlimitdelete);
    public delegate void DepoLimitHandler(DepoLimit depolimit);
    public delegate void MoneyLimitDeleteHandler(MoneyLimitDelete mlimitdelete);
    public delegate void MoneyLimitHandler(MoneyLimit moneylimit);
    public delegate void OnFirmHandler(FirmInfo firm);
    public delegate void QuoteHandler(QuoteLevel2 quotes);
    public delegate void AllTradeHandler(AllTrade allTrade);
    public delegate void TransReplyHandler(TransactionReply transReply);
    /// <summary>
    /// StopHandler receives an integer signal rather than a parsed record.
    /// </summary>
    public delegate void StopHandler(Int32 signal);
    public delegate void AccountBalanceHandler(AccountBalance accbal);
    public delegate void AccountPositionHandler(AccountPosition accpos);
    public delegate void NegDealHandler(NegDeal deal);
    public delegate void NegTradeHandler(NegTrade trade);
    public delegate void FuturesClientHoldingHandler(FuturesClientHolding fch);
    public delegate void FuturesLimitHandler(FuturesLimit fl);
    public delegate void FuturesLimitDeleteHandler(FuturesLimitDelete fldel);
    public delegate void OnParamsHandler(OnParamsResult prm);
    /// <summary>
    /// Data source updates arrive as a CandleInfoEx rather than the CandleInfo used by the candle
    /// getters.
    /// </summary>
    public delegate void OnDataSourceHandler(CandleInfoEx candle);
}
