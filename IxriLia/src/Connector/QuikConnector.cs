/*
 * Adapts the QLuaAPI connection to IConnectorAdapter. The constructor subscribes to the api
 * events, updates the caches of orders, stop orders, parameter values and sent transactions, and
 * raises the matching interface event with StrategyInterface wrappers; Load refills the order
 * caches on each connect, and a 5-second timer polls terminal connection and server time. Queries
 * mostly pass through to api and wrap the result, turning null tables into empty arrays. Orders
 * and stop orders go out as key/value transactions built by Transaction, completed per kind, then
 * numbered and recorded by SendTransaction so terminal replies can be matched by TransID.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IxriLia.Connector.DataStructures;
using QuikLuaConnector;
using StrategyInterface;
using CandleInterval = QuikLuaConnector.DataStructures.CandleInterval;
using Q = QuikLuaConnector.DataStructures;

namespace IxriLia.Connector
{
    /// <summary>
    /// Коннектор к терминалу QUIK через QuikLuaConnector (QLuaAPI): данные терминала приводятся к
    /// типам StrategyInterface, заявки и стоп-заявки отправляются транзакциями с ключами терминала.
    /// </summary>
    class QuikConnector : IConnectorAdapter
    {
        /// <summary>
        /// Created with the connector, and the constructor subscribes to its events before Start
        /// can be called, so nothing raised after Start is missed.
        /// </summary>
        private readonly QLuaAPI api = new QLuaAPI();

        /// <summary>
        /// Отправленные транзакции. Терминал не знает владельца, комментарий и тег транзакции,
        /// поэтому они хранятся здесь, а ответ терминала дополняет запись.
        /// </summary>
        private readonly ConcurrentDictionary<long, TransactionReply> transactions = new ConcurrentDictionary<long, TransactionReply>();
        /// <summary>
        /// Последнее состояние заявок и стоп-заявок по номеру: признак новой заявки и поиск по
        /// номеру без кода класса.
        /// </summary>
        private readonly ConcurrentDictionary<long, Q.Order> orders = new ConcurrentDictionary<long, Q.Order>();
        /// <summary>
        /// Like orders and transactions, entries here are added or overwritten but never removed,
        /// so a number stays known after the order is filled or cancelled and across reconnects.
        /// </summary>
        private readonly ConcurrentDictionary<long, Q.StopOrder> stopOrders = new ConcurrentDictionary<long, Q.StopOrder>();
        /// <summary>
        /// Последние значения параметров (класс|бумага|параметр): OnParam сообщает только изменения.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> paramValues = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Номера транзакций начинаются с текущего времени ЧЧммсс и трех нулей, как у эмулятора.
        /// </summary>
        private long lastTransId = long.Parse(DateTime.Now.ToString("HHmmss") + "000");

        /// <summary>
        /// serverTime is the last time read from the server and serverTimeLocal the local clock at
        /// that read; ServerDateTime adds the local time elapsed since. Both are written only by
        /// UpdateTerminalState.
        /// </summary>
        private DateTime serverTime, serverTimeLocal;
        /// <summary>
        /// Kept in a field so the timer stays referenced; an unreferenced System.Threading.Timer
        /// can be collected and stop firing.
        /// </summary>
        private readonly Timer timer;

        /// <summary>
        /// Коды параметров терминала, отличные от имени SecurityParams в верхнем регистре.
        /// </summary>
        private static readonly Dictionary<SecurityParams, string> ParamCodes = new Dictionary<SecurityParams, string>
        {
            [SecurityParams.StepPriceCurrent] = "STEPPRICET", [SecurityParams.InitialMargin] = "BUYDEPO", [SecurityParams.InitialMarginSell] = "SELLDEPO",
            [SecurityParams.BuyDeposit] = "BUYDEPO", [SecurityParams.SellDeposit] = "SELLDEPO", [SecurityParams.OpenPosition] = "NUMCONTRACTS",
            [SecurityParams.ExpirationDate] = "EXPDATE", [SecurityParams.MatDate] = "MAT_DATE", [SecurityParams.NominalPrice] = "SEC_FACE_VALUE",
            [SecurityParams.Coupon] = "COUPONVALUE", [SecurityParams.CoupondDate] = "NEXTCOUPON", [SecurityParams.AccruedInterest] = "ACCRUEDINT",
            [SecurityParams.SecSession] = "SESSTATUS", [SecurityParams.clearing_status] = "CLSTATE", [SecurityParams.Classcode] = "CLASS_CODE",
            [SecurityParams.sec_class] = "CLASS_CODE", [SecurityParams.SecCode] = "CODE", [SecurityParams.SEC_SHORT_NAME] = "SHORTNAME",
            [SecurityParams.Precision] = "SEC_SCALE"
        };

        /// <summary>
        /// Codes missing from ParamCodes fall back to the enum name in upper case, so
        /// SecurityParams.LotSize gives LOTSIZE. Several names can share one code: InitialMargin
        /// and BuyDeposit both give BUYDEPO.
        /// </summary>
        private static string ParamCode(SecurityParams param)
        {
            string code;
            return ParamCodes.TryGetValue(param, out code) ? code : param.ToString().ToUpperInvariant();
        }

        public QuikConnector()
        {
            // StateChanged is forwarded first; a connect then triggers a full Load and any other
            // state re-polls the terminal.
            api.StateChanged += (s, e) =>
            {
                StateChanged?.Invoke(this, e);
                // In the else branch UpdateTerminalState sees the api as not connected and reports
                // the terminal as disconnected if it was connected.
                if (e.NewState == global::Connector.ConnectorState.Connected)
                    Load();
                else
                    UpdateTerminalState();
            };
            // Errors are forwarded with this connector, not the api, as sender.
            api.ErrorException += (s, e) => ErrorException?.Invoke(this, e);
            api.Error += (s, e) => Error?.Invoke(this, e);
            // Terminal connect and disconnect notices only re-poll; the poll decides whether
            // TerminalConnectionStateChanged fires.
            api.Events.OnConnected += UpdateTerminalState;
            api.Events.OnDisconnected += UpdateTerminalState;
            api.Events.OnOrder += o =>
            {
                // An order is new when its number is not yet cached, so orders already read by
                // Load or reported earlier give false.
                bool is_new = !orders.ContainsKey(o.OrderNum);
                orders[o.OrderNum] = o;
                OnOrder?.Invoke(new Order(o), is_new);
            };
            api.Events.OnStopOrder += o =>
            {
                // Same rule for stop orders, with their own cache.
                bool is_new = !stopOrders.ContainsKey(o.OrderNum);
                stopOrders[o.OrderNum] = o;
                OnStopOrder?.Invoke(new StopOrder(o), is_new);
            };
            // Сделка меняет позицию: она передается до сделки, чтобы модуль, чья заявка исполнена,
            // уже читал новую позицию (лимит по бумаге приходит позже).
            api.Events.OnTrade += t =>
            {
                // Client code comes from the trade and limit kind 0 is passed; PositionChanged
                // still raises nothing if no order of this account and security is cached.
                PositionChanged(t.ClientCode, t.Account, t.SecCode, 0);
                OnTrade?.Invoke(t);
            };
            api.Events.OnTransReply += r =>
            {
                // Ответы на чужие транзакции (не отправленные этим коннектором) не передаются.
                TransactionReply t;
                if (transactions.TryGetValue(r.TransID, out t))
                {
                    // The stored record is updated in place and raised, so the object returned
                    // earlier by getTransaction shows the new status too.
                    t.Update(r);
                    OnTransReply?.Invoke(t);
                }
            };
            api.Events.OnQuote += q => OnQuote?.Invoke(new QuoteL2(q));
            api.Events.OnDepoLimit += d =>
            {
                // Unlike trades, the limit event goes out before the position.
                OnDepoLimit?.Invoke(new DepoLimit(d));
                PositionChanged(d.ClientCode, d.TrdAccountId, d.SecCode, d.LimitKind);
            };
            api.Events.OnFuturesClientHolding += f =>
            {
                // The holding event carries an empty object; the client code is null, so
                // PositionChanged takes it from the cached order.
                OnFuturesClientHolding?.Invoke(new FuturesClientHolding());
                PositionChanged(null, f.TrdAccountId, f.SecCode, 0);
            };
            api.Events.OnParam += Events_OnParam;
            // Связь терминала с сервером и время сервера уточняются раз в 5 секунд.
            timer = new Timer(a => { if (ConnectorState == global::Connector.ConnectorState.Connected) UpdateTerminalState(); }, null, 5000, 5000);
        }

        /// <summary>
        /// Загрузка после подключения: заявки и стоп-заявки терминала; после первой загрузки -
        /// CompleteAdding.
        /// </summary>
        private void Load()
        {
            // Polled first so the connection flag and server time are current when CompleteAdding
            // fires. The tables overwrite cached entries without raising OnOrder or OnStopOrder,
            // and entries no longer in the terminal stay cached.
            UpdateTerminalState();
            foreach (Q.Order o in Rows(api.Orders.getOrders()))
                orders[o.OrderNum] = o;
            foreach (Q.StopOrder o in Rows(api.StopOrders.getStopOrders()))
                stopOrders[o.OrderNum] = o;
            // The flag is never reset, so CompleteAdding fires once per connector even when the
            // api reconnects and Load runs again.
            if (!IsCompleteAdding)
            {
                IsCompleteAdding = true;
                CompleteAdding?.Invoke();
            }
        }

        private void UpdateTerminalState()
        {
            // isConnected is asked only while the api is connected, and server time only when the
            // terminal reports a server connection; otherwise the last server time is kept and
            // IsServerTimeReceived stays as it was.
            bool connected = ConnectorState == global::Connector.ConnectorState.Connected && api.ServiceFunctions.isConnected();
            DateTime? time = connected ? api.ServiceFunctions.getServerTime() : null;
            if (time.HasValue)
            {
                serverTime = time.Value;
                serverTimeLocal = DateTime.Now;
                IsServerTimeReceived = true;
            }
            // The event fires only on a change, so the periodic poll is silent while nothing
            // changes.
            if (connected != IsTerminalConnected)
            {
                IsTerminalConnected = connected;
                TerminalConnectionStateChanged?.Invoke();
            }
        }

        /// <summary>
        /// Позиция по инструменту меняется со сделкой, с лимитом по бумаге или позицией на срочном
        /// рынке. Код класса берется из заявок по этому счету и бумаге; без них событие не нужно.
        /// </summary>
        private void PositionChanged(string client_code, string account, string sec_code, int limit_kind)
        {
            // Trade and limit events carry no class code, so it comes from the first cached order
            // with the same account and security; a trade on a security with no cached order
            // raises nothing. A null client code is replaced by the order's.
            Q.Order o = orders.Values.FirstOrDefault(a => a.Account == account && a.SecCode == sec_code);
            if (o != null)
                OnPositionChanged?.Invoke(getPosition(client_code ?? o.ClientCode, account, o.ClassCode, sec_code, limit_kind));
        }

        private void Events_OnParam(Q.OnParamsResult p)
        {
            bool price = false;
            // One batch can hold several parameters of one security, each handled on its own.
            foreach (var param in p.parameters)
            {
                // The key joins class, security and parameter with |, so equal parameter names on
                // different securities do not collide. An unchanged value is skipped, so repeated
                // reports raise nothing.
                string key = p.class_code + "|" + p.sec_code + "|" + param.Key, old;
                if (paramValues.TryGetValue(key, out old) && old == param.Value.param_value)
                    continue;
                // Stored before any event is raised; OnPrice below reads these stored values.
                paramValues[key] = param.Value.param_value;
                // price records whether any of LAST, BID or OFFER changed in this batch; one
                // OnPrice is raised after the loop, not one per parameter.
                price |= param.Key == "LAST" || param.Key == "BID" || param.Key == "OFFER";
                // Every SecurityParams whose code equals the terminal parameter gets its own
                // OnParam: BUYDEPO raises one for InitialMargin and one for BuyDeposit, and a
                // parameter with no matching name raises none.
                foreach (SecurityParams name in Enum.GetValues(typeof(SecurityParams)).Cast<SecurityParams>().Where(a => ParamCode(a) == param.Key))
                    OnParam?.Invoke(new ParamInfo(p.class_code, p.sec_code, name));
            }
            if (price)
            {
                Func<string, decimal> value = code =>
                {
                    string v;
                    decimal d;
                    // Reads the stored raw value with invariant culture; a missing or unparsable
                    // one gives 0, so OnPrice can carry 0 for a price the terminal has not sent.
                    return paramValues.TryGetValue(p.class_code + "|" + p.sec_code + "|" + code, out v) && decimal.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
                };
                // All three prices are the latest stored values, not only those that changed in
                // this batch.
                OnPrice?.Invoke(new TradeEmulator.PriceInfo(p.class_code, p.sec_code, value("LAST"), value("BID"), value("OFFER")));
            }
        }

        public global::Connector.ConnectorState ConnectorState { get { return api.State; } }

        public void Start()
        {
            api.Start();
        }

        public void Stop()
        {
            api.Stop();
        }

        /// <summary>
        /// Set only in Load.
        /// </summary>
        public bool IsCompleteAdding { get; private set; }

        public bool IsTerminalConnected { get; private set; }

        public bool IsServerTimeReceived { get; private set; }

        /// <summary>
        /// Последнее полученное время сервера плюс время, прошедшее с его получения.
        /// </summary>
        public DateTime ServerDateTime
        {
            // If server time 10:00:00 was read when the local clock showed 12:00:00, then at local
            // 12:00:30 this returns 10:00:30. Before any server time arrives, the local clock is
            // returned.
            get { return IsServerTimeReceived ? serverTime + (DateTime.Now - serverTimeLocal) : DateTime.Now; }
        }

        public event Void_Handler CompleteAdding;
        public event EventHandler<global::Connector.ConnectorStateChangedEventArgs> StateChanged;
        public event Void_Handler TerminalConnectionStateChanged;
        public event EventHandler<global::Connector.ExceptionEventArgs> ErrorException;
        public event EventHandler<global::Connector.ErrorEventArgs> Error;
        public event Order_Handler OnOrder;
        public event StopOrder_Handler OnStopOrder;
        public event Trade_Handler OnTrade;
        public event Position_Handler OnPositionChanged;
        public event Quote_Handler OnQuote;
        public event TransReply_Handler OnTransReply;
        public event DepoLimit_Handler OnDepoLimit;
        public event FuturesClientHolding_Handler OnFuturesClientHolding;
        public event MoneyLimit_Handler OnMoneyLimit;
        public event MoneyLimit_Handler OnMoneyLimitDelete;
        public event FuturesLimit_Handler OnFuturesLimit;
        public event FuturesLimit_Handler OnFuturesLimitDelete;
        public event OnPrice_Handler OnPrice;
        public event OnParam_Handler OnParam;

        public string[] getClassesList(TradeMode Mode)
        {
            // A failed table read gives an empty array, not null.
            return Rows(api.Securities.getClassesList());
        }

        public string[] getClassSecurities(TradeMode Mode, string ClassCode)
        {
            return Rows(api.Securities.getClassSecurities(ClassCode));
        }

        /// <summary>
        /// Значение параметра из текущей таблицы параметров; пустое или нечисловое значение дает
        /// default(T). Даты и время берутся из отображаемого значения (ДД.ММ.ГГГГ, ЧЧ:мм:сс).
        /// </summary>
        public T getParam<T>(string class_code, string sec_code, SecurityParams param_name)
        {
            // The code goes through ParamCode, so SecurityParams missing from ParamCodes are asked
            // by upper-case name.
            Q.ParamValue p = api.Params.getParamEx(class_code, sec_code, ParamCode(param_name));
            decimal d;
            DateTime dt;
            if (p == null)
                return default(T);
            // Strings take the display text, so they keep the terminal's formatting.
            if (typeof(T) == typeof(string))
                return (T)(object)p.param_image;
            // A time-only display value parses to that time on the current date, because
            // TryParseExact defaults the date to today.
            if (typeof(T) == typeof(DateTime))
                return DateTime.TryParseExact(p.param_image, new[] { "dd.MM.yyyy", "H:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? (T)(object)dt : default(T);
            if (!decimal.TryParse(p.param_value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return default(T);
            // Numbers are parsed from the raw value and converted to T; integer targets round, so
            // 10.7 read as int gives 11.
            return (T)Convert.ChangeType(d, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Позиция в лотах: на срочном рынке - чистая позиция, на остальных - текущий остаток по
        /// бумаге, деленный на размер лота.
        /// </summary>
        public IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind)
        {
            // firm_id is null when the account is unknown to the terminal.
            string firm_id = api.getTradeAccount(account)?.FirmId;
            int quantity = 0;
            if (ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS)
            {
                // For the futures exchange the net position is read directly, and 0 is used when
                // there is no holding.
                quantity = api.getFuturesHolding(firm_id, account, sec_code, 0)?.TotalNet ?? 0;
            }
            else
            {
                Q.DepoLimit depo = api.getDepoEx(client_code, account, firm_id, sec_code);
                // Lot size comes from the parameter table through getParam, so a missing value
                // gives 0.
                decimal lot = getParam<decimal>(class_code, sec_code, SecurityParams.LotSize);
                // Balance divided by lot size, cut to a whole number: 250 shares with lot 100 give
                // 2. No depo limit or a lot of 0 gives 0.
                if (depo != null && lot > 0)
                    quantity = (int)(depo.CurrentBalance / lot);
            }
            // Built as the emulator's PositionInfo type, with the quantity in lots.
            return new TradeEmulator.PositionInfo(account, client_code, class_code, sec_code, firm_id, quantity);
        }

        public IPositionInfo getPosition(ISecInfo sec_info)
        {
            return getPosition(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, sec_info.LimitKind);
        }

        public IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code)
        {
            // Only presence is reported: a holding gives an empty FuturesClientHolding, none gives
            // null.
            return api.getFuturesHolding(firmid, account, sec_code, 0) != null ? new FuturesClientHolding() : null;
        }

        public IFuturesClientHolding getFuturesHolding(ISecInfo sec_info)
        {
            return getFuturesHolding(api.getTradeAccount(sec_info.Account)?.FirmId, sec_info.Account, sec_info.SecCode);
        }

        /// <summary>
        /// QLuaAPI запрашивает лимит только с limit_kind 0.
        /// </summary>
        public IDepoLimit getDepoEx(string client_code, string account, string firmid, int limit_kind, string sec_code)
        {
            Q.DepoLimit depo = api.getDepoEx(client_code, account, firmid, sec_code);
            return depo != null ? new DepoLimit(depo) : null;
        }

        public IDepoLimit getDepoEx(ISecInfo sec_info)
        {
            return getDepoEx(sec_info.ClientCode, sec_info.Account, api.getTradeAccount(sec_info.Account)?.FirmId, sec_info.LimitKind, sec_info.SecCode);
        }

        public IMoneyLimit[] getMoney(string firm_id)
        {
            // Reads every money limit and filters by firm locally.
            return Rows(api.getMoneyLimits()).Where(a => a.FirmId == firm_id).Select(a => (IMoneyLimit)new MoneyLimit(a)).ToArray();
        }

        public IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
        {
            // Single-record queries return null when the api finds nothing, rather than a wrapper
            // around null.
            Q.MoneyLimit limit = api.getMoneyEx(firm_id, client_code, tag, curr_code, limit_kind);
            return limit != null ? new MoneyLimit(limit) : null;
        }

        public IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode)
        {
            Q.FuturesLimit limit = api.getFuturesLimit(firmid, account, limit_type, currcode);
            return limit != null ? new FuturesLimit(limit) : null;
        }

        public ISecurityInfo getSecurityInfo(string class_code, string sec_code)
        {
            Q.SecurityInfo info = api.Securities.getSecurityInfo(class_code, sec_code);
            return info != null ? new SecurityInfo(info) : null;
        }

        public IQuoteL2 getQuoteLevel2(string class_code, string sec_code)
        {
            Q.QuoteLevel2 quotes = api.DepthOfMarket.GetQuoteLevel2(class_code, sec_code);
            return quotes != null ? new QuoteL2(quotes) : null;
        }

        public bool SubscribeL2Quotes(string class_code, string sec_code)
        {
            return api.DepthOfMarket.Subscribe(class_code, sec_code);
        }

        public bool UnSubscribeL2Quotes(string class_code, string sec_code)
        {
            return api.DepthOfMarket.UnSubscribe(class_code, sec_code);
        }

        public bool ServerSubscribeL2Quotes(string class_code, string sec_code)
        {
            return api.DepthOfMarket.ServerSubscribe(class_code, sec_code);
        }

        public bool IsSubscribedL2Quotes(string class_code, string sec_code)
        {
            return api.DepthOfMarket.IsSubscribed(class_code, sec_code);
        }

        /// <summary>
        /// Подписываются только параметры, которые есть у терминала (ParamName).
        /// </summary>
        public bool SubscribeOnParam(string class_code, string sec_code, SecurityParams[] @params)
        {
            // Codes are deduplicated after mapping, so InitialMargin and BuyDeposit subscribe
            // BUYDEPO once; names whose code is not a Q.ParamName are dropped without error.
            return api.Params.SubscribeOnParam(class_code, sec_code,
                @params.Select(ParamCode).Where(a => Enum.IsDefined(typeof(Q.ParamName), a)).Distinct().Select(a => (Q.ParamName)Enum.Parse(typeof(Q.ParamName), a)).ToArray());
        }

        public bool UnSubscribeOnParam(string class_code, string sec_code)
        {
            return api.Params.UnSubscribeOnParam(class_code, sec_code);
        }

        public ITransactionReply[] getTransactions(string client_code, string account, string class_code, string sec_code)
        {
            // DateTime.MinValue keeps transactions of any age.
            return getTransactions(client_code, account, class_code, sec_code, DateTime.MinValue);
        }

        public ITransactionReply[] getTransactions(ISecInfo sec_info, int last_seconds)
        {
            // last_seconds counts back from the local clock, as CreatedTime is local too: 60 keeps
            // transactions recorded in the last minute.
            return getTransactions(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, DateTime.Now.AddSeconds(-last_seconds));
        }

        /// <summary>
        /// Код клиента сравнивается везде, кроме срочного рынка.
        /// </summary>
        private ITransactionReply[] getTransactions(string client_code, string account, string class_code, string sec_code, DateTime from)
        {
            bool forts = ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS;
            // Reads only the local record of transactions sent by this connector, never the
            // terminal, and sorts by TransID, which follows sending order because ids only grow.
            return transactions.Values.Where(t => t.CreatedTime >= from && t.Account == account && t.ClassCode == class_code && t.SecCode == sec_code && (forts || t.ClientCode == client_code))
                .OrderBy(t => t.TransID).ToArray();
        }

        public ITransactionReply getTransaction(string Account, long TransID)
        {
            TransactionReply t;
            // The number is unique, but a different Account still gives null.
            return transactions.TryGetValue(TransID, out t) && t.Account == Account ? t : null;
        }

        public ITradeAccountInfo[] getTradeAccounts(TradeMode Mode)
        {
            return api.getTradeAccounts();
        }

        public ITradeAccountInfo getTradeAccount(string account_id)
        {
            return api.getTradeAccount(account_id);
        }

        public IPortfolioInfo getPortfolioInfo(string firm_id, string client_code, int limit_kind)
        {
            Q.PortfolioInfo info = api.getPortfolioInfo(firm_id, client_code);
            return info != null ? new PortfolioInfo(info) : null;
        }

        public IPortfolioInfoEx getPortfolioInfoEx(string firm_id, string client_code, int limit_kind)
        {
            Q.PortfolioInfoEx info = api.getPortfolioInfoEx(firm_id, client_code, limit_kind);
            return info != null ? new PortfolioInfo(info) : null;
        }

        public ITrade[] getTrades(TradeMode Mode)
        {
            // Trades are read from the terminal on each call and wrapped.
            return Rows(api.Trades.getTrades()).Select(a => (ITrade)new Trade(a)).ToArray();
        }

        public ITrade[] getTrades(string client_code, string account)
        {
            return Rows(api.Trades.getTrades(client_code, account)).Select(a => (ITrade)new Trade(a)).ToArray();
        }

        public ITrade[] getTrades(string client_code, string account, string class_code, string sec_code)
        {
            return Rows(api.Trades.getTrades(client_code, account, class_code, sec_code)).Select(a => (ITrade)new Trade(a)).ToArray();
        }

        public ITrade[] getTrades(ISecInfo sec_info)
        {
            return getTrades(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IOrder getOrder(string Account, long OrderNum)
        {
            Q.Order o;
            // Read from the cache, not the terminal, so an order the connector has not yet seen
            // gives null; the Account must match too.
            return orders.TryGetValue(OrderNum, out o) && o.Account == Account ? new Order(o) : null;
        }

        public IOrder[] getOrders(string client_code, string account, string class_code, string sec_code)
        {
            // Unlike getOrder, these read the terminal table on each call.
            return Rows(api.Orders.getOrders(client_code, account, class_code, sec_code)).Select(a => (IOrder)new Order(a)).ToArray();
        }

        public IOrder[] getOrders(ISecInfo sec_info)
        {
            return getOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Rows(api.Orders.getActiveOrders(client_code, account, class_code, sec_code)).Select(a => (IOrder)new Order(a)).ToArray();
        }

        public IOrder[] getActiveOrders(ISecInfo sec_info)
        {
            return getActiveOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IStopOrder getStopOrder(string Account, long OrderNum)
        {
            Q.StopOrder o;
            // As getOrder, but from the stop order cache.
            return stopOrders.TryGetValue(OrderNum, out o) && o.Account == Account ? new StopOrder(o) : null;
        }

        public IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Rows(api.StopOrders.getStopOrders(client_code, account, class_code, sec_code)).Select(a => (IStopOrder)new StopOrder(a)).ToArray();
        }

        public IStopOrder[] getStopOrders(ISecInfo sec_info)
        {
            return getStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Rows(api.StopOrders.getActiveStopOrders(client_code, account, class_code, sec_code)).Select(a => (IStopOrder)new StopOrder(a)).ToArray();
        }

        public IStopOrder[] getActiveStopOrders(ISecInfo sec_info)
        {
            return getActiveStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        /// <summary>
        /// Таблица терминала; при ошибке загрузки - пустая.
        /// </summary>
        private static T[] Rows<T>(T[] rows)
        {
            return rows ?? new T[0];
        }

        private static string ErrorText(getCandlesErrors error)
        {
            // Success maps to an empty string, anything else to the enum name.
            return error == getCandlesErrors.Success ? string.Empty : error.ToString();
        }

        private static IIndicatorValueEx[] Values(Q.IndicatorValue[] values)
        {
            // A null value becomes 0 while DoesExist is passed through, so callers check DoesExist
            // before trusting the number.
            return Rows(values).Select(a => (IIndicatorValueEx)new IndicatorValue(a.DateTime, a.Values.Select(v => (ICurveValue)new CurveValue(v.Val ?? 0, v.DoesExist)).ToArray())).ToArray();
        }

        private static ICandleInfo[] Candles(Q.CandleInfo[] candles)
        {
            // Unlike Rows, null stays null here, so the candle methods can return null.
            return candles?.Select(a => (ICandleInfo)new CandleInfo(a.DateTime, a.Open, a.High, a.Low, a.Close, a.Volume)).ToArray();
        }

        public IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error)
        {
            getCandlesErrors error;
            IIndicatorValueEx[] values = Values(api.ChartFunctions.getIndicatorValues(IndicatorID, Count, false, out error));
            Error = ErrorText(error);
            return values;
        }

        public IIndicatorValueEx[] getIndicatorValues(string indicator_id, DateTime from, DateTime to, out string error)
        {
            getCandlesErrors e;
            IIndicatorValueEx[] values = Values(api.ChartFunctions.getIndicatorValues(indicator_id, from, to, out e));
            error = ErrorText(e);
            return values;
        }

        /// <summary>
        /// Сдвиг - число первых точек графика, в которых нет значения хотя бы одной линии индикатора.
        /// </summary>
        public int getIndicatorShift(string indicator_id, out string error)
        {
            // Asks for as many points as the chart has candles. If the first three points each
            // lack a line and the fourth has all lines, the shift is 3; TakeWhile stops at the
            // first complete point.
            IIndicatorValueEx[] values = getIndicatorValues(indicator_id, api.ChartFunctions.getNumCandles(indicator_id), out error);
            return values.TakeWhile(a => a.Values.Any(v => !v.DoesExist)).Count();
        }

        public ICandleInfo[] getPriceCandles(string indicator_id, int count, out string Error)
        {
            getCandlesErrors error;
            ICandleInfo[] candles = Candles(api.ChartFunctions.getPriceCandles(indicator_id, count, false, out error));
            Error = ErrorText(error);
            return candles;
        }

        public ICandleInfo[] getPriceCandles(string indicator_id, DateTime from, DateTime to, out string error)
        {
            getCandlesErrors e;
            ICandleInfo[] candles = Candles(api.ChartFunctions.getPriceCandles(indicator_id, from, to, out e));
            error = ErrorText(e);
            return candles;
        }

        public void getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<ICandleInfo[]> callback, CancellationToken cToken, Action<int> progress)
        {
            // The callback gets null when the api returns no candles.
            api.ChartFunctions.getCandlesAsync(class_code, sec_code, from, to, interval, c => callback(Candles(c)), cToken, progress);
        }

        public void getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<ICandleInfo[]> callback)
        {
            // No cancellation and no progress reporting.
            getCandles(class_code, sec_code, from, to, interval, callback, CancellationToken.None, null);
        }

        public ICandleInfo[] getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval)
        {
            var result = new TaskCompletionSource<ICandleInfo[]>();
            // Blocks the calling thread on Task.Result until the api calls the callback.
            getCandles(class_code, sec_code, from, to, interval, c => result.SetResult(c));
            return result.Task.Result;
        }

        public IMaxBuySell CalcBuySell(string class_code, string sec_code, string client_code, string account, decimal price, Operation operation, bool is_market = false)
        {
            Q.MaxBuySell max = api.CalcBuySell(class_code, sec_code, client_code, account, price, operation, is_market);
            // Only quantity and commission are copied.
            return max != null ? new MaxBuySell(max.Quantity, max.Commission) : null;
        }

        public IMaxBuySell CalcBuySell(ISecInfo sec_info, decimal price, Operation operation, bool is_market = false)
        {
            return CalcBuySell(sec_info.ClassCode, sec_info.SecCode, sec_info.ClientCode, sec_info.Account, price, operation, is_market);
        }

        /// <summary>
        /// Записывает транзакцию и отправляет ее терминалу. Если терминал ее не принял, запись
        /// получает статус ErrorConnection и передается в OnTransReply.
        /// </summary>
        private long SendTransaction(Dictionary<string, string> prams, TransOwner Owner, string Info, object Tag)
        {
            // Interlocked.Increment gives each transaction a unique id even when several threads
            // send at once.
            long trans_id = Interlocked.Increment(ref lastTransId);
            prams["TRANS_ID"] = trans_id.ToString();
            TransactionReply t = new TransactionReply(prams, Owner, Info, Tag);
            // Recorded before sending, so a reply that arrives at once already finds its record in
            // OnTransReply.
            transactions[trans_id] = t;
            // On refusal the failure is reported synchronously through OnTransReply and the id is
            // still returned, so callers get an id in both cases.
            if (!api.Transaction.sendTransaction(prams))
            {
                t.Status = TransactionStatus.ErrorConnection;
                OnTransReply?.Invoke(t);
            }
            return trans_id;
        }

        /// <summary>
        /// Код клиента передается везде, кроме срочного рынка.
        /// </summary>
        private static Dictionary<string, string> Transaction(string Action, string Account, string ClientCode, string ClassCode, string SecCode)
        {
            // ACTION, ACCOUNT, CLASSCODE and SECCODE go into every transaction; the
            // TransactionReply constructor reads these four back and throws if one is missing.
            var prams = new Dictionary<string, string> { { "ACTION", Action }, { "ACCOUNT", Account }, { "CLASSCODE", ClassCode }, { "SECCODE", SecCode } };
            // A null ClientCode is left out too: KillOrder passes null for orders not in the
            // cache.
            if (ClientCode != null && ConnectorHelper.GetExchange(ClassCode) != ExchangeType.FORTS)
                prams.Add("CLIENT_CODE", ClientCode);
            return prams;
        }

        private static string Price(decimal price)
        {
            // Invariant culture keeps a dot as separator whatever the system locale: 123.45 is
            // sent as 123.45, never 123,45.
            return price.ToString(CultureInfo.InvariantCulture);
        }

        private long SendOrder(string Account, string ClientCode, string ClassCode, string SecCode, Operation type, decimal price, int quantity, TransOwner Owner, string Info, object Tag)
        {
            // Buying 10 at 123.45 adds OPERATION B, PRICE 123.45 and QUANTITY 10 to the common
            // keys, and SendTransaction then adds TRANS_ID.
            var prams = Transaction("NEW_ORDER", Account, ClientCode, ClassCode, SecCode);
            // Any operation other than Buy is sent as S.
            prams.Add("OPERATION", type == Operation.Buy ? "B" : "S");
            prams.Add("PRICE", Price(price));
            prams.Add("QUANTITY", quantity.ToString());
            return SendTransaction(prams, Owner, Info, Tag);
        }

        public long SendOrder(string Account, string ClientCode, string ClassCode, string SecCode, Operation type, decimal price, int quantity, TransOwner Owner, string Info)
        {
            // The public forms differ only in where the codes come from and whether a tag is
            // given; all end in the private overload.
            return SendOrder(Account, ClientCode, ClassCode, SecCode, type, price, quantity, Owner, Info, null);
        }

        public long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string info)
        {
            return SendOrder(sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, type, price, quantity, owner, info, null);
        }

        public long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity)
        {
            // Short form: owner User, empty info, no tag.
            return SendOrder(sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, type, price, quantity, TransOwner.User, string.Empty, null);
        }

        public long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string info, object Tag)
        {
            return SendOrder(sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, type, price, quantity, owner, info, Tag);
        }

        public long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum)
        {
            // Defaults are owner User, an empty reason and no tag.
            return KillOrder(Account, ClassCode, SecCode, OrderNum, TransOwner.User, string.Empty, null);
        }

        public long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason)
        {
            return KillOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, null);
        }

        public long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag)
        {
            Q.Order o;
            // The client code comes from the cached order, and an unknown number sends no
            // CLIENT_CODE. ORDER_KEY also becomes the record's OrderNum.
            var prams = Transaction("KILL_ORDER", Account, orders.TryGetValue(OrderNum, out o) ? o.ClientCode : null, ClassCode, SecCode);
            prams.Add("ORDER_KEY", OrderNum.ToString());
            return SendTransaction(prams, Owner, Reason, Tag);
        }

        public void KillAllOrders(string client_code, string account, string class_code, string sec_code)
        {
            KillAllOrders(client_code, account, class_code, sec_code, TransOwner.User, string.Empty);
        }

        public void KillAllOrders(string client_code, string account, string class_code, string sec_code, TransOwner owner, string reason)
        {
            // The active list is read from the terminal and one KILL_ORDER transaction goes out
            // per order; the transaction ids are discarded.
            foreach (IOrder o in getActiveOrders(client_code, account, class_code, sec_code))
                KillOrder(o.Account, o.ClassCode, o.SecCode, o.OrderNum, owner, reason);
        }

        public void KillAllOrders(ISecInfo sec_info)
        {
            KillAllOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public void KillAllOrders(ISecInfo sec_info, TransOwner owner, string reason)
        {
            KillAllOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, owner, reason);
        }

        /// <summary>
        /// Стоп-заявка с ключами терминала. Срок действия: TODAY, GTC или дата ГГГГММДД.
        /// </summary>
        private long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, string expiry, bool kill_if_linked_order_partly_filled)
        {
            // Common keys first, then the kind decides which prices go in. For take profit the
            // take price travels as STOPPRICE, and the combined kind adds the stop price as
            // STOPPRICE2 with PRICE. Any other StopType adds no kind and no prices.
            var prams = Transaction("NEW_STOP_ORDER", Account, ClientCode, ClassCode, SecCode);
            prams.Add("OPERATION", type == Operation.Buy ? "B" : "S");
            prams.Add("QUANTITY", quantity.ToString());
            prams.Add("EXPIRY_DATE", expiry);
            switch (StopType)
            {
                case StopOrderType.StopLimit:
                    prams.Add("STOP_ORDER_KIND", "SIMPLE_STOP_ORDER");
                    // Stop-limit sends price and stopprice as PRICE and STOPPRICE; takeprice,
                    // offset and spread are not sent.
                    prams.Add("PRICE", Price(price));
                    prams.Add("STOPPRICE", Price(stopprice));
                    break;
                case StopOrderType.TakeProfit:
                case StopOrderType.TakeProfitAndStopLimit:
                    prams.Add("STOP_ORDER_KIND", StopType == StopOrderType.TakeProfit ? "TAKE_PROFIT_STOP_ORDER" : "TAKE_PROFIT_AND_STOP_LIMIT_ORDER");
                    prams.Add("STOPPRICE", Price(takeprice));
                    // Offset and spread go out as numbers with their units in separate keys:
                    // PERCENTS when the flag is set, PRICE_UNITS otherwise.
                    prams.Add("OFFSET", Price(offset));
                    prams.Add("OFFSET_UNITS", offset_is_percent ? "PERCENTS" : "PRICE_UNITS");
                    prams.Add("SPREAD", Price(spread));
                    prams.Add("SPREAD_UNITS", spread_is_percent ? "PERCENTS" : "PRICE_UNITS");
                    if (StopType == StopOrderType.TakeProfitAndStopLimit)
                    {
                        prams.Add("PRICE", Price(price));
                        prams.Add("STOPPRICE2", Price(stopprice));
                    }
                    break;
                case StopOrderType.WithLinkedLimitOrder:
                    prams.Add("STOP_ORDER_KIND", "WITH_LINKED_LIMIT_ORDER");
                    prams.Add("PRICE", Price(price));
                    prams.Add("STOPPRICE", Price(stopprice));
                    prams.Add("LINKED_ORDER_PRICE", Price(takeprice));
                    // YES or NO from the flag.
                    prams.Add("KILL_IF_LINKED_ORDER_PARTLY_FILLED", kill_if_linked_order_partly_filled ? "YES" : "NO");
                    break;
            }
            // Stop orders carry no tag.
            return SendTransaction(prams, Owner, Info, null);
        }

        public long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true)
        {
            // true sends TODAY, false sends GTC.
            return NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today ? "TODAY" : "GTC", kill_if_linked_order_partly_filled);
        }

        public long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true)
        {
            // The date goes out as yyyyMMdd.
            return NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_date.ToString("yyyyMMdd"), kill_if_linked_order_partly_filled);
        }

        public long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true)
        {
            return NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, kill_if_linked_order_partly_filled);
        }

        public long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true)
        {
            return NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
        }

        /// <summary>
        /// Отступ и спред берутся из настроек; заданные в пунктах цены округляются вниз до шага
        /// цены. Срок: 1 - сегодня, 2 - StopExpireDays дней от даты сервера, иначе до отмены.
        /// </summary>
        public long NewStopOrder(ISettings sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled = true)
        {
            // Step price of the security, 0 when the terminal has no info for it.
            decimal step = getSecurityInfo(sec_info.ClassCode, sec_info.SecCode)?.StepPrice ?? 0;
            // Unit 0 is price units: the absolute value is rounded down to a whole number of
            // steps, so 0.27 with step 0.05 gives 0.25, and so does -0.27. Other units keep the
            // absolute value unrounded, and only unit 1 is flagged as percent.
            Func<decimal, uint, decimal> units = (value, unit) => unit == 0 && step > 0 ? Math.Floor(Math.Abs(value) / step) * step : Math.Abs(value);
            // StopExpire 2 with StopExpireDays 3 sends the server date plus 3 days; any value
            // other than 1 or 2 sends GTC.
            string expiry = sec_info.StopExpire == 1 ? "TODAY" : sec_info.StopExpire == 2 ? ServerDateTime.Date.AddDays(sec_info.StopExpireDays).ToString("yyyyMMdd") : "GTC";
            // The same unit setting picks both the rounding in units and the percent flag, so a
            // setting of 1 sends the unrounded absolute value with PERCENTS.
            return NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, quantity,
                units(sec_info.TakeOffset, sec_info.TakeOffsetUnits), sec_info.TakeOffsetUnits == 1, units(sec_info.TakeSpread, sec_info.TakeSpreadUnits), sec_info.TakeSpreadUnits == 1, expiry, kill_if_linked_order_partly_filled);
        }

        public long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum)
        {
            return KillStopOrder(Account, ClassCode, SecCode, OrderNum, TransOwner.User, string.Empty, null);
        }

        public long KillStopOrder(ISecInfo sec_info, long OrderNum, TransOwner Owner, string Reason)
        {
            return KillStopOrder(sec_info.Account, sec_info.ClassCode, sec_info.SecCode, OrderNum, Owner, Reason, null);
        }

        public long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason)
        {
            return KillStopOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, null);
        }

        public long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag)
        {
            Q.StopOrder o;
            // Same pattern as KillOrder, with the stop order cache and STOP_ORDER_KEY.
            var prams = Transaction("KILL_STOP_ORDER", Account, stopOrders.TryGetValue(OrderNum, out o) ? o.ClientCode : null, ClassCode, SecCode);
            prams.Add("STOP_ORDER_KEY", OrderNum.ToString());
            return SendTransaction(prams, Owner, Reason, Tag);
        }

        public void KillAllStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            KillAllStopOrders(client_code, account, class_code, sec_code, TransOwner.User, string.Empty);
        }

        public void KillAllStopOrders(ISecInfo sec_info)
        {
            KillAllStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public void KillAllStopOrders(ISecInfo sec_info, TransOwner Owner, string Reason)
        {
            KillAllStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, Owner, Reason);
        }

        private void KillAllStopOrders(string client_code, string account, string class_code, string sec_code, TransOwner Owner, string Reason)
        {
            // All KillAllStopOrders overloads end here; one KILL_STOP_ORDER goes out per active
            // stop order read from the terminal.
            foreach (IStopOrder o in getActiveStopOrders(client_code, account, class_code, sec_code))
                KillStopOrder(o.Account, o.ClassCode, o.SecCode, o.OrderNum, Owner, Reason, null);
        }

        #region Данные терминала
        /// <summary>
        /// Активна (бит 0), снята (бит 1), иначе исполнена.
        /// </summary>
        private static OrderState State(OrderTradeFlags flags)
        {
            // Active is tested first, so flags with both bits read as Active, and flags with
            // neither read as Complete.
            return flags.HasFlag(OrderTradeFlags.Active) ? OrderState.Active : flags.HasFlag(OrderTradeFlags.Canceled) ? OrderState.Killed : OrderState.Complete;
        }

        /// <summary>
        /// Запись об отправленной транзакции, дополняемая ответом терминала.
        /// </summary>
        public class TransactionReply : ITransactionReply
        {
            /// <summary>
            /// Fields parsed from the transaction keys stay fixed; Status, ResultMsg and OrderNum
            /// change through SendTransaction and Update.
            /// </summary>
            public long TransID { get; }
            public long? OrderNum { get; private set; }
            public string Action { get; }
            public TransOwner Owner { get; }
            public string Info { get; }
            public object Tag { get; }
            /// <summary>
            /// The only public setter: SendTransaction uses it to mark a refused transaction.
            /// </summary>
            public TransactionStatus Status { get; set; }
            public string ResultMsg { get; private set; }
            public Operation? Operation { get; }
            public string Account { get; }
            public string ClientCode { get; }
            public string ClassCode { get; }
            public string SecCode { get; }
            public int? Quantity { get; }
            public DateTime CreatedTime { get; }

            public TransactionReply(Dictionary<string, string> prams, TransOwner Owner, string Info, object Tag)
            {
                string value;
                // TRANS_ID is always present because SendTransaction sets it before constructing
                // the record.
                TransID = long.Parse(prams["TRANS_ID"]);
                Action = prams["ACTION"];
                Account = prams["ACCOUNT"];
                ClassCode = prams["CLASSCODE"];
                SecCode = prams["SECCODE"];
                // An omitted client code is stored as an empty string, not null.
                ClientCode = prams.TryGetValue("CLIENT_CODE", out value) ? value : string.Empty;
                // Only kill transactions carry a key; a new order gets its number later from
                // Update.
                OrderNum = prams.TryGetValue("ORDER_KEY", out value) || prams.TryGetValue("STOP_ORDER_KEY", out value) ? long.Parse(value) : null;
                // Kill transactions have no OPERATION or QUANTITY, so both stay null.
                Operation = prams.TryGetValue("OPERATION", out value) ? (value == "B" ? StrategyInterface.Operation.Buy : StrategyInterface.Operation.Sell) : null;
                Quantity = prams.TryGetValue("QUANTITY", out value) ? int.Parse(value) : null;
                // Starts as SentToQUIK until SendTransaction or Update changes it.
                Status = TransactionStatus.SentToQUIK;
                ResultMsg = string.Empty;
                // Local clock; getTransactions filters on it.
                CreatedTime = DateTime.Now;
                this.Owner = Owner;
                this.Info = Info;
                this.Tag = Tag;
            }

            /// <summary>
            /// Статус терминала: 0 и 1 - отправлена, 3 - выполнена, остальные - ошибка.
            /// </summary>
            public void Update(Q.TransactionReply reply)
            {
                // A status of 2 or any code above 3 becomes ErrorConnection.
                Status = reply.Status == 3 ? TransactionStatus.Success : reply.Status < 2 ? TransactionStatus.SentToQUIK : TransactionStatus.ErrorConnection;
                // The terminal's message text is taken as given.
                ResultMsg = reply.Result;
                // A reply with order number 0 keeps the number already known.
                if (reply.OrderNum != 0)
                    OrderNum = reply.OrderNum;
            }
        }

        /// <summary>
        /// Order, StopOrder, Trade, QuoteL2, SecurityInfo and FuturesLimit read through to the
        /// terminal object on each access, while DepoLimit, MoneyLimit and PortfolioInfo copy their
        /// values in the constructor.
        /// </summary>
        public class Order : IOrder
        {
            private readonly Q.Order o;
            public Order(Q.Order o) { this.o = o; }
            public long OrderNum { get { return o.OrderNum; } }
            public long TransID { get { return o.TransID; } }
            public Operation Operation { get { return o.Operation; } }
            public string Account { get { return o.Account; } }
            public string ClientCode { get { return o.ClientCode; } }
            public string ClassCode { get { return o.ClassCode; } }
            public string SecCode { get { return o.SecCode; } }
            public decimal Price { get { return o.Price; } }
            public int Quantity { get { return o.Quantity; } }
            public int Balance { get { return o.Balance; } }
            /// <summary>
            /// Derived from the flags on each read.
            /// </summary>
            public OrderState State { get { return QuikConnector.State(o.Flags); } }
            public DateTime Datetime { get { return o.Datetime; } }
        }

        /// <summary>
        /// Тип стоп-заявки терминала: 1 стоп-лимит, 2 условие по другой бумаге, 3 со связанной
        /// заявкой, 6 тейк-профит, 7 стоп-лимит и 8 тейк-профит по исполнению активной заявки,
        /// 9 тейк-профит и стоп-лимит. Флаги: 0x20 ожидает активации, 0x100 расчет
        /// минимума-максимума, 0x400 отвергнута, 0x1000 снята связанная заявка, 0x2000 исполнена
        /// связанная заявка; stopflags: 0x8 отступ и 0x10 спред в процентах.
        /// </summary>
        public class StopOrder : IStopOrder
        {
            /// <summary>
            /// Indexed by the terminal's type code; codes 4 and 5 have no mapping and hold None.
            /// </summary>
            private static readonly StopOrderType[] Types = { StopOrderType.None, StopOrderType.StopLimit, StopOrderType.ConditionForAnotherTool, StopOrderType.WithLinkedLimitOrder,
                StopOrderType.None, StopOrderType.None, StopOrderType.TakeProfit, StopOrderType.StopLimitActiveOrder, StopOrderType.TakeProfitActiveOrder, StopOrderType.TakeProfitAndStopLimit };
            private readonly Q.StopOrder o;
            public StopOrder(Q.StopOrder o) { this.o = o; }
            /// <summary>
            /// Tests one bit of the terminal flags, as 0x400 for Rejected.
            /// </summary>
            private bool Flag(int bit) { return ((int)o.Flags & bit) != 0; }
            /// <summary>
            /// The take-profit codes: 6, 8 and 9.
            /// </summary>
            private bool IsTake { get { return o.StopOrderType == 6 || o.StopOrderType == 8 || o.StopOrderType == 9; } }
            public long OrderNum { get { return o.OrderNum; } }
            public long TransId { get { return o.TransId; } }
            public DateTime OrderDateTime { get { return o.OrderDateTime; } }
            public Operation Operation { get { return o.Operation; } }
            /// <summary>
            /// Codes outside the array also give None.
            /// </summary>
            public StopOrderType StopOrderType { get { return o.StopOrderType >= 0 && o.StopOrderType < Types.Length ? Types[o.StopOrderType] : StopOrderType.None; } }
            public OrderState State { get { return QuikConnector.State(o.Flags); } }
            public string Account { get { return o.Account; } }
            public string ClientCode { get { return o.ClientCode; } }
            public string ClassCode { get { return o.ClassCode; } }
            public string SecCode { get { return o.SecCode; } }
            public decimal Price { get { return o.Price; } }
            /// <summary>
            /// Code 9 keeps the stop price in the second condition price; pure take kinds have no
            /// stop price and give 0; code 1 returns ConditionPrice.
            /// </summary>
            public decimal StopPrice { get { return o.StopOrderType == 9 ? o.ConditionPrice2 : IsTake ? 0 : o.ConditionPrice; } }
            /// <summary>
            /// Take kinds keep the take price in the first condition price and code 3 in the linked
            /// order price; other codes give 0. This mirrors NewStopOrder, which sends takeprice as
            /// STOPPRICE or LINKED_ORDER_PRICE.
            /// </summary>
            public decimal TakePrice { get { return IsTake ? o.ConditionPrice : o.StopOrderType == 3 ? o.CoOrderPrice : 0; } }
            public int Quantity { get { return o.Quantity; } }
            public int Balance { get { return o.Balance; } }
            public long LinkedOrder { get { return o.LinkedOrder; } }
            public long CoOrderNum { get { return o.CoOrderNum; } }
            public decimal CoOrderPrice { get { return o.CoOrderPrice; } }
            public decimal Offset { get { return o.Offset; } }
            public bool OffsetIsPercent { get { return (o.StopFlags & 0x8) != 0; } }
            public decimal Spread { get { return o.Spread; } }
            public bool SpreadIsPercent { get { return (o.StopFlags & 0x10) != 0; } }
            public DateTime Expiry { get { return o.Expiry; } }
            public bool Rejected { get { return Flag(0x400); } }
            public bool IsWaitingActivation { get { return Flag(0x20); } }
            public bool MinMaxCalculation { get { return Flag(0x100); } }
            public bool CanceledBecauseLinkedOrderIsCanceled { get { return Flag(0x1000); } }
            public bool CanceledBecauseLinkedOrderIsExecuted { get { return Flag(0x2000); } }
        }

        /// <summary>
        /// Сделки обернуты, как заявки, со свойствами в порядке ITrade: таблица сделок под Mono
        /// берет свойство колонки по его месту в ITrade из собственного класса строки.
        /// </summary>
        public class Trade : ITrade
        {
            private readonly Q.Trade t;
            public Trade(Q.Trade t) { this.t = t; }
            public long TradeNum { get { return t.TradeNum; } }
            public long OrderNum { get { return t.OrderNum; } }
            public long TransID { get { return t.TransID; } }
            public DateTime DateTime { get { return t.DateTime; } }
            public Operation Operation { get { return t.Operation; } }
            public decimal Price { get { return t.Price; } }
            public int Quantity { get { return t.Quantity; } }
            public decimal Value { get { return t.Value; } }
            public string Account { get { return t.Account; } }
            public string ClientCode { get { return t.ClientCode; } }
            public string ClassCode { get { return t.ClassCode; } }
            public string SecCode { get { return t.SecCode; } }
            public string FirmId { get { return t.FirmId; } }
            public decimal BrokerCommission { get { return t.BrokerCommission; } }
            public decimal ClearingCommission { get { return t.ClearingCommission; } }
            public decimal ExchangeCommission { get { return t.ExchangeCommission; } }
            public decimal TechCenterCommission { get { return t.TechCenterCommission; } }
            public decimal TSCommission { get { return t.TSCommission; } }
        }

        public class QuoteL2 : IQuoteL2
        {
            private readonly Q.QuoteLevel2 q;
            public QuoteL2(Q.QuoteLevel2 q) { this.q = q; }
            public string ClassCode { get { return q.ClassCode; } }
            public string SecCode { get { return q.SecCode; } }
            public IPriceQuantity[] Bid { get { return q.Bid; } }
            public IPriceQuantity[] Offer { get { return q.Offer; } }
        }

        /// <summary>
        /// Цена облигаций (классы MICEX_BOND_CODES) - в процентах от номинала (PriceUnit 1).
        /// </summary>
        public class SecurityInfo : ISecurityInfo
        {
            private readonly Q.SecurityInfo s;
            public SecurityInfo(Q.SecurityInfo s) { this.s = s; }
            public decimal StepPrice { get { return s.StepPrice; } }
            public int Scale { get { return s.Scale; } }
            public decimal LotSize { get { return s.LotSize; } }
            public decimal FaceValue { get { return s.FaceValue; } }
            /// <summary>
            /// 1 for class codes in ConnectorHelper.MICEX_BOND_CODES, 0 for all others.
            /// </summary>
            public int PriceUnit { get { return ConnectorHelper.MICEX_BOND_CODES.Contains(s.ClassCode) ? 1 : 0; } }
            public string Name { get { return s.Name; } }
            public string ShortName { get { return s.ShortName; } }
        }

        public class ParamInfo : IParamInfo
        {
            public string ClassCode { get; }
            public string SecCode { get; }
            public SecurityParams ParamName { get; }
            public ParamInfo(string ClassCode, string SecCode, SecurityParams ParamName)
            {
                this.ClassCode = ClassCode;
                this.SecCode = SecCode;
                this.ParamName = ParamName;
            }
        }

        public class DepoLimit : IDepoLimit
        {
            public decimal AwgPositionPrice { get; }
            /// <summary>
            /// Only the average position price is kept.
            /// </summary>
            public DepoLimit(Q.DepoLimit d) { AwgPositionPrice = d.AwgPositionPrice; }
        }

        public class MoneyLimit : IMoneyLimit
        {
            public decimal WAPositionPrice { get; }
            public MoneyLimit(Q.MoneyLimit m) { WAPositionPrice = m.WAPositionPrice; }
        }

        public class FuturesLimit : IFuturesLimit
        {
            private readonly Q.FuturesLimit f;
            public FuturesLimit(Q.FuturesLimit f) { this.f = f; }
            public decimal CbpLimit { get { return f.CbpLimit; } }
            public decimal VarMargin { get { return f.VarMargin; } }
            public decimal Accruedint { get { return f.Accruedint; } }
            public decimal OptionsPremium { get { return f.OptionsPremium; } }
            public decimal TSComission { get { return f.TSComission; } }
        }

        /// <summary>
        /// Carries no data; its presence alone marks that a holding exists.
        /// </summary>
        public class FuturesClientHolding : IFuturesClientHolding
        {
        }

        public class PortfolioInfo : IPortfolioInfoEx
        {
            public decimal ProfitLoss { get; }
            public decimal RateChange { get; }
            /// <summary>
            /// One class serves both getPortfolioInfo and getPortfolioInfoEx and keeps the same two
            /// values in either case.
            /// </summary>
            public PortfolioInfo(Q.PortfolioInfo p)
            {
                ProfitLoss = p.ProfitLoss;
                RateChange = p.RateChange;
            }
        }
        #endregion
    }
}
