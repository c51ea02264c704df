/*
 * Every handler returns void, so a strategy answers events by acting through Trade, Data and Log
 * rather than through return values.
 */
using System.Collections.Generic;

namespace StrategyInterface
{
    /// <summary>
    /// A trading strategy: the program sets its helpers and calls its handlers.
    /// </summary>
    public interface IStrategy
    {
        ISettings Settings { get; set; }
        IDataHelper Data { get; set; }
        ITradeHelper Trade { get; set; }
        ILogger Log { get; set; }
        IHelper Helper { get; set; }
        /// <summary>
        /// Controls has only a getter, so the strategy supplies the dictionary itself; StrategyBase
        /// starts it empty, and the program reads the settings-page controls from it.
        /// </summary>
        Dictionary<string, S_Control> Controls { get; }
        
        void OnStart();
        void OnStop();
        void OnTimer();
        void OnPrice(decimal price);
        void OnQuote(IQuoteL2 quote);
        void OnPositionChanged(IPositionInfo position);
        void OnSettingsChanged(string propertyName);
        void OnControlValueChanged(string controlName);
        void OnTrade(ITrade trade);
        void OnOrder(IOrder order);
        /// <summary>
        /// OnAlgoOrder gets an AlgoOrderChangedType next to the order, telling created,
        /// transaction, replaced, killed or complete apart.
        /// </summary>
        void OnAlgoOrder(IAlgoOrder order, AlgoOrderChangedType type);
        void OnStopOrder(IStopOrder stop_order);
        void OnTransReply(ITransactionReply reply);
        void OnDepoLimit(IDepoLimit limit);
        void OnFuturesClientHolding(IFuturesClientHolding holding);
    }
}
