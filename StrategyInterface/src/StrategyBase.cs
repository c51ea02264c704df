using System.Collections.Generic;

namespace StrategyInterface
{
    /// <summary>
    /// Base of strategies: holds the helpers the program sets, and every handler does nothing
    /// until a strategy overrides it. A strategy that does not override OnQuote gets no quotes.
    /// </summary>
    public abstract class StrategyBase : IStrategy
    {
        public ISettings Settings { get; set; }

        public IDataHelper Data { get; set; }

        public ITradeHelper Trade { get; set; }

        public ILogger Log { get; set; }

        public IHelper Helper { get; set; }

        public virtual Dictionary<string, S_Control> Controls { get; } = new Dictionary<string, S_Control>();

        public virtual void OnStart() { }

        public virtual void OnStop() { }

        public virtual void OnTimer() { }

        public virtual void OnPrice(decimal price) { }

        public virtual void OnQuote(IQuoteL2 quote) { }

        public virtual void OnPositionChanged(IPositionInfo position) { }

        public virtual void OnSettingsChanged(string propertyName) { }

        public virtual void OnControlValueChanged(string controlName) { }

        public virtual void OnTrade(ITrade trade) { }

        public virtual void OnOrder(IOrder order) { }

        public virtual void OnAlgoOrder(IAlgoOrder order, AlgoOrderChangedType type) { }

        public virtual void OnStopOrder(IStopOrder stop_order) { }

        public virtual void OnTransReply(ITransactionReply reply) { }

        public virtual void OnDepoLimit(IDepoLimit limit) { }

        public virtual void OnFuturesClientHolding(IFuturesClientHolding holding) { }
    }
}
