/*
 * Gives strategy code one read-only view of market, order and account data by forwarding almost
 * every call to a connector picked anew on each call from the current trade mode. Real and
 * Emulator modes use the shared ConnectorHelper connector; any other mode uses the tester
 * connector passed to the constructor. Overloads without codes fill client, account, class and
 * security codes from the settings held by the SettingsManager. A position snapshot is cached from
 * OnStart until OnStop and replaced by OnPositionChanged. In Emulator mode, firm ids are rebuilt
 * from the configured account before the call is forwarded.
 */
using IxriLia.Components.AlgoOrders;
using IxriLia.Connector;
using StrategyInterface;
using System;

namespace IxriLia.Modules
{
    /// <summary>
    /// Immutable snapshot of nine price fields, each set once in the constructor; getPrices is what
    /// builds it.
    /// </summary>
    public class PriceInfo : IPriceInfo
    {
        public decimal LastPrice { get; }
        public decimal Open { get; }
        public decimal High { get; }
        public decimal Low { get; }
        public decimal PrevPrice { get; }
        public decimal PriceMax { get; }
        public decimal PriceMin { get; }
        public decimal Bid { get; }
        public decimal Offer { get; }

        public PriceInfo(decimal LastPrice, decimal Open, decimal High, decimal Low, decimal PrevPrice, decimal PriceMax, decimal PriceMin, decimal Bid, decimal Offer)
        {
            this.LastPrice = LastPrice;
            this.Open = Open;
            this.High = High;
            this.Low = Low;
            this.PrevPrice = PrevPrice;
            this.PriceMax = PriceMax;
            this.PriceMin = PriceMin;
            this.Bid = Bid;
            this.Offer = Offer;
        }
    }

    public class ModuleDataHelper : IModuleDataHelper
    {
        /// <summary>
        /// Settings are read through this manager on every access, so a changed SM.Settings is seen
        /// by the next call without rebuilding the helper.
        /// </summary>
        private SettingsManager SM;
        /// <summary>
        /// May be null. It is only reached when the mode is neither Real nor Emulator, and
        /// getTrades(true) casts it to TestEmulator.
        /// </summary>
        private readonly IConnectorAdapter TesterConnector;
        /// <summary>
        /// May be null; only the algo order methods use it, and only in Tester mode.
        /// </summary>
        private readonly AlgoOrdersTestEmulator AlgoOrdersTestEmulator;
        /// <summary>
        /// Null before OnStart and after OnStop, in which case getPosition asks the connector
        /// instead.
        /// </summary>
        private IPositionInfo Position;

        private ISettingsExtended Settings => SM.Settings;
        /// <summary>
        /// Evaluated on every access, so a mode change redirects all later calls. In a non-live
        /// mode with no tester connector this returns null, and the caller's member access throws
        /// NullReferenceException.
        /// </summary>
        private IConnectorAdapter Connector
        {
            get
            {
                if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
                    return ConnectorHelper.Connector;
                else
                    return TesterConnector;
            }
        }


        /// <summary>
        /// Both optional arguments default to null, so a helper used only in Real or Emulator mode
        /// can be built from the settings manager alone.
        /// </summary>
        public ModuleDataHelper(SettingsManager SM, IConnectorAdapter TesterConnector = null, AlgoOrdersTestEmulator AlgoOrdersTestEmulator = null)
        {
            this.SM = SM;
            this.TesterConnector = TesterConnector;
            this.AlgoOrdersTestEmulator = AlgoOrdersTestEmulator;
        }

        /// <summary>
        /// Each read asks the connector again; nothing is cached.
        /// </summary>
        public DateTime ServerDateTime => getServerTime();


        /// <summary>
        /// Same server clock as ServerDateTime with the date part dropped.
        /// </summary>
        public TimeSpan ServerTime => getServerTime().TimeOfDay;

        public void OnStart()
        {
            // Seeds the cached position for the configured instrument so getPosition can answer
            // without a connector call.
            Position = Connector.getPosition(Settings);
        }

        public void OnStop()
        {
            Position = null;
        }

        /// <summary>
        /// Stores whatever is passed, including null; a null makes getPosition fall back to the
        /// connector.
        /// </summary>
        public void OnPositionChanged(IPositionInfo pos)
        {
            Position = pos;
        }

        public DateTime getServerTime()
        {
            return Connector.ServerDateTime;
        }

        public IOrder[] getOrders()
        {
            return Connector.getOrders(Settings);
        }

        public IOrder[] getOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getOrders(client_code, account, class_code, sec_code);
        }

        public IOrder[] getActiveOrders()
        {
            return Connector.getActiveOrders(Settings);
        }

        public IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getActiveOrders(client_code, account, class_code, sec_code);
        }
        
        /// <summary>
        /// Chooses the algo order source by mode: the live helper for Real and Emulator, the test
        /// emulator for Tester.
        /// </summary>
        public IAlgoOrder getAlgoOrder(long OrderNumber)
        {
            if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
            {
                return AlgoOrdersHelper.GetAlgoOrder(OrderNumber);
            }
            else if (Settings.Mode == TradeMode.Tester)
            {
                return AlgoOrdersTestEmulator.GetAlgoOrder(OrderNumber);
            }
            // Any other mode has no algo order source, so the lookup yields null.
            return null;
        }
        public IAlgoOrder[] getActiveAlgoOrders()
        {
            if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
            {
                return AlgoOrdersHelper.GetActiveAlgoOrders(Settings);
            }
            else if (Settings.Mode == TradeMode.Tester)
            {
                return AlgoOrdersTestEmulator.GetActiveAlgoOrders(Settings);
            }

            // An unknown mode yields an empty array rather than null, so callers can iterate the
            // result without a check.
            return new IAlgoOrder[0];
        }
        public ITrade[] getTrades()
        {
            return Connector.getTrades(Settings);
        }

        public ITrade[] getTrades(bool All)
        {
            // The test checks only whether a tester connector was supplied, not the mode. The cast
            // throws InvalidCastException if that connector is not a TestEmulator; otherwise the
            // call falls back to the settings-filtered trades.
            if(All && TesterConnector != null)
            {
                return ((TestEmulator)TesterConnector).getTrades(true);
            }
            return getTrades();
        }

        public ITrade[] getTrades(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getTrades(client_code, account, class_code, sec_code);
        }

        public IStopOrder[] getStopOrders()
        {
            return Connector.getStopOrders(Settings);
        }

        public IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getStopOrders(client_code, account, class_code, sec_code);
        }

        public IStopOrder[] getActiveStopOrders()
        {
            return Connector.getActiveStopOrders(Settings);
        }

        public IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Connector.getActiveStopOrders(client_code, account, class_code, sec_code);
        }


        public IFuturesClientHolding getFuturesHolding()
        {
            return Connector.getFuturesHolding(Settings);
        }
        public IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code)
        {
            return Connector.getFuturesHolding(firmid, account, sec_code);
        }


        public IDepoLimit getDepo()
        {
            return Connector.getDepoEx(Settings);
        }

        public IDepoLimit getDepo(string client_code, string account, string firmid, int limit_kind, string sec_code)
        {
            return Connector.getDepoEx(client_code, account, firmid, limit_kind, sec_code);
        }

        public ITradeAccountInfo getAccountInfo()
        {
            // Only the configured account is passed; the other settings do not narrow the lookup.
            return Connector.getTradeAccount(Settings.Account);
        }


        public IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error)
        {
            return Connector.getIndicatorValues(IndicatorID, Count, out Error);
        }
        public ICandleInfo[] getPriceCandles(string IndicatorID, int Count, out string Error)
        {
            return Connector.getPriceCandles(IndicatorID, Count, out Error);
        }
        public ICandleInfo[] getPriceCandles(string IndicatorID, DateTime From, DateTime To, out string Error)
        {
            return Connector.getPriceCandles(IndicatorID, From, To, out Error);
        }


        public ISecurityInfo getSecurityInfo()
        {
            return Connector.getSecurityInfo(Settings.ClassCode, Settings.SecCode);
        }

        public ISecurityInfo getSecurityInfo(string class_code, string sec_code)
        {
            return Connector.getSecurityInfo(class_code, sec_code);
        }

        public IPriceInfo getPrices()
        {
            return getPrices(Settings.ClassCode, Settings.SecCode);
        }

        /// <summary>
        /// The nine prices are read by nine separate connector calls, so the snapshot is not taken
        /// in a single step.
        /// </summary>
        public IPriceInfo getPrices(string class_code, string sec_code)
        {
            decimal LastPrice = getParam<decimal>(class_code, sec_code, SecurityParams.Last);
            decimal Open = getParam<decimal>(class_code, sec_code, SecurityParams.Open);
            decimal High = getParam<decimal>(class_code, sec_code, SecurityParams.High);
            decimal Low = getParam<decimal>(class_code, sec_code, SecurityParams.Low);
            decimal PrevPrice = getParam<decimal>(class_code, sec_code, SecurityParams.PrevPrice);
            decimal PriceMax = getParam<decimal>(class_code, sec_code, SecurityParams.PriceMax);
            decimal PriceMin = getParam<decimal>(class_code, sec_code, SecurityParams.PriceMin);
            decimal Bid = getParam<decimal>(class_code, sec_code, SecurityParams.Bid);
            decimal Offer = getParam<decimal>(class_code, sec_code, SecurityParams.Offer);

            return new PriceInfo(LastPrice, Open, High, Low, PrevPrice, PriceMax, PriceMin, Bid, Offer);
        }

        public IQuoteL2 getQuoteLevel2()
        {
            return Connector.getQuoteLevel2(Settings.ClassCode, Settings.SecCode);
        }

        public IQuoteL2 getQuoteLevel2(string class_code, string sec_code)
        {
            return Connector.getQuoteLevel2(class_code, sec_code);
        }

        public IPositionInfo getPosition()
        {
            // Tester and Emulator modes always query the connector. In any other mode the cached
            // position is returned once OnStart or OnPositionChanged has set it.
            if (Settings.Mode == TradeMode.Tester || Settings.Mode == TradeMode.Emulator || Position == null)
                return Connector.getPosition(Settings);
            else
                return Position;
        }

        public IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind)
        {
            return Connector.getPosition(client_code, account, class_code, sec_code, limit_kind);
        }

        public ITransactionReply getTransaction(long TransID)
        {
            // The transaction is looked up by the configured account and the given ID only.
            return Connector.getTransaction(Settings.Account, TransID);
        }


        public ITransactionReply[] getTransactions()
        {
            return Connector.getTransactions(Settings.ClientCode, Settings.Account, Settings.ClassCode, Settings.SecCode);
        }


        /// <summary>
        /// Unlike the overload without arguments, this one hands the whole settings object and the
        /// time window to the connector to filter.
        /// </summary>
        public ITransactionReply[] getTransactions(int last_seconds)
        {
            return Connector.getTransactions(Settings, last_seconds);
        }


        public ITransactionReply[] getTransactions(string class_code, string sec_code)
        {
            return Connector.getTransactions(Settings.ClientCode, Settings.Account, class_code, sec_code);
        }


        public IMoneyLimit[] getMoney(string firm_id)
        {
            if(Settings.Mode == TradeMode.Emulator)
            {
                // The firm_id argument is discarded in Emulator mode; for example, account
                // "EMUACC42" becomes firm "EMUFIRM42". Replace removes every occurrence of the
                // prefix, not just a leading one.
                firm_id = "EMUFIRM" + Settings.Account.Replace("EMUACC", string.Empty);
            }
            return Connector.getMoney(firm_id);
        }


        public IMoneyLimit getMoneyLimit()
        {
            var account = Connector.getTradeAccount(Settings.Account);
            // A missing trade account ends the lookup before any firm id or tag is worked out.
            if (account == null) return null;
            // In Emulator mode the account's own FirmId is ignored in favour of the id built from
            // the account name.
            var firm_id = Settings.Mode == TradeMode.Emulator ? "EMUFIRM" + Settings.Account.Replace("EMUACC", string.Empty) : account.FirmId;
            var tag = firm_id == "MB1000100000" ? "RTOD" : "EQTV"; // "MB1000100000" is RTOD
            // The currency code is the first three characters of SecCode, so "USD000UTSTOM" gives
            // "USD". A SecCode shorter than three characters makes Substring throw
            // ArgumentOutOfRangeException.
            return Connector.getMoneyLimit(firm_id, Settings.ClientCode, tag, Settings.SecCode.Substring(0, 3), Settings.LimitKind);
        }

        public IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
        {
            // Same emulator firm rewrite as getMoney; the other arguments pass through unchanged.
            if (Settings.Mode == TradeMode.Emulator)
            {
                firm_id = "EMUFIRM" + Settings.Account.Replace("EMUACC", string.Empty);
            }
            return Connector.getMoneyLimit(firm_id, client_code, tag, curr_code, limit_kind);
        }

        public IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode)
        {
            // Emulator mode replaces the firm id the same way; account, limit type and currency
            // are kept.
            if (Settings.Mode == TradeMode.Emulator)
            {
                firmid = "EMUFIRM" + Settings.Account.Replace("EMUACC", string.Empty);
            }
            return Connector.getFuturesLimit(firmid, account, limit_type, currcode);
        }


        public IPortfolioInfoEx getPortfolioInfo(string firm_id, string client_code, int limit_kind)
        {
            // The emulator firm rewrite applies here as well; client code and limit kind pass
            // through.
            if (Settings.Mode == TradeMode.Emulator)
            {
                firm_id = "EMUFIRM" + Settings.Account.Replace("EMUACC", string.Empty);
            }
            return Connector.getPortfolioInfoEx(firm_id, client_code, limit_kind);
        }

        public IMaxBuySell getMaxBuySell(decimal price, Operation operation, bool is_market = false)
        {
            // For a market order the given price is ignored and replaced by the price a market
            // order would meet. A buy takes the Offer and a sell takes the Bid, both read for the
            // configured instrument; with Offer 101.5, a market buy is sized at 101.5.
            if (is_market)
            {
                if (operation == Operation.Buy)
                    price = Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, SecurityParams.Offer);
                else
                    price = Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, SecurityParams.Bid);
            }

            return Connector.CalcBuySell(Settings, price, operation);
        }

        /// <summary>
        /// Reads the parameter for the instrument named in the settings; the overload below takes
        /// explicit codes.
        /// </summary>
        public T getParam<T>(SecurityParams param_name)
        {
            return Connector.getParam<T>(Settings.ClassCode, Settings.SecCode, param_name);
        }

        public T getParam<T>(string class_code, string sec_code, SecurityParams param_name)
        {
            return Connector.getParam<T>(class_code, sec_code, param_name);
        }

    }
}
