/*
 * Declares the terminal data a module can query: server time, security parameters, position,
 * orders, stop and algo orders, trades, transaction replies, price and order-book data, limits,
 * account info and chart indicator values. Most queries come in pairs: a parameterless form and an
 * overload that takes explicit client, account, class or security codes.
 */
using System;
using StrategyInterface;

namespace IxriLia.Modules
{
    /// <summary>
    /// Доступ модулей к данным терминала по своему инструменту (реализует ModuleDataHelper)
    /// </summary>
    public interface IModuleDataHelper
    {
        DateTime ServerDateTime { get; }
        TimeSpan ServerTime { get; }
        DateTime getServerTime();

        /// <summary>
        /// getParam is generic, so for each SecurityParams value the caller chooses the result type
        /// and must pick one that matches.
        /// </summary>
        T getParam<T>(SecurityParams param_name);
        T getParam<T>(string class_code, string sec_code, SecurityParams param_name);

        IPositionInfo getPosition();
        IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind);

        IOrder[] getOrders();
        IOrder[] getOrders(string client_code, string account, string class_code, string sec_code);
        IOrder[] getActiveOrders();
        IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code);
        IStopOrder[] getStopOrders();
        IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code);
        IStopOrder[] getActiveStopOrders();
        IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code);
        /// <summary>
        /// Algo orders are fetched by number or listed as active ones; neither method takes codes.
        /// </summary>
        IAlgoOrder getAlgoOrder(long OrderNumber);
        IAlgoOrder[] getActiveAlgoOrders();

        ITrade[] getTrades();
        ITrade[] getTrades(bool All);
        ITrade[] getTrades(string client_code, string account, string class_code, string sec_code);

        ITransactionReply getTransaction(long TransID);
        ITransactionReply[] getTransactions();
        /// <summary>
        /// This overload restricts the transaction replies to the last given number of seconds.
        /// </summary>
        ITransactionReply[] getTransactions(int last_seconds);
        ITransactionReply[] getTransactions(string class_code, string sec_code);

        ISecurityInfo getSecurityInfo();
        ISecurityInfo getSecurityInfo(string class_code, string sec_code);
        IPriceInfo getPrices();
        IPriceInfo getPrices(string class_code, string sec_code);
        IQuoteL2 getQuoteLevel2();
        IQuoteL2 getQuoteLevel2(string class_code, string sec_code);
        /// <summary>
        /// is_market is optional and is false when omitted.
        /// </summary>
        IMaxBuySell getMaxBuySell(decimal price, Operation operation, bool is_market = false);

        IDepoLimit getDepo();
        IDepoLimit getDepo(string client_code, string account, string firmid, int limit_kind, string sec_code);
        IFuturesClientHolding getFuturesHolding();
        IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code);
        IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode);
        IMoneyLimit getMoneyLimit();
        IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind);
        IPortfolioInfoEx getPortfolioInfo(string firm_id, string client_code, int limit_kind);
        ITradeAccountInfo getAccountInfo();

        /// <summary>
        /// The indicator methods return an array and also an Error string through out, so a caller
        /// should look at Error before using the array.
        /// </summary>
        IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error);
        ICandleInfo[] getPriceCandles(string IndicatorID, int Count, out string Error);
        /// <summary>
        /// Candles can be requested either as the last Count values or for a From to To range.
        /// </summary>
        ICandleInfo[] getPriceCandles(string IndicatorID, DateTime From, DateTime To, out string Error);
    }
}
