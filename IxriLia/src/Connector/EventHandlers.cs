/*
 * Delegate types for the IConnectorAdapter events, each carrying one StrategyInterface object or
 * nothing. In QuikConnector the bool of Order_Handler and StopOrder_Handler is true the first time
 * that order number reaches the connector's cache and false for later updates.
 */
using StrategyInterface;

namespace IxriLia.Connector
{
    public delegate void Void_Handler();
    public delegate void Order_Handler(IOrder order, bool is_new);
    public delegate void StopOrder_Handler(IStopOrder stop_order, bool is_new);
    public delegate void Trade_Handler(ITrade trade);
    public delegate void Position_Handler(IPositionInfo pos);
    public delegate void Quote_Handler(IQuoteL2 quotes);
    public delegate void TransReply_Handler(ITransactionReply trans_info);
    public delegate void DepoLimit_Handler(IDepoLimit depolimit);
    public delegate void FuturesClientHolding_Handler(IFuturesClientHolding fch);
    public delegate void MoneyLimit_Handler(IMoneyLimit moneylimit);
    public delegate void FuturesLimit_Handler(IFuturesLimit futureslimit);
    public delegate void OnPrice_Handler(ILastPriceInfo price);
    public delegate void OnParam_Handler(IParamInfo param);
}
