using CysaNix;
using System;
using StrategyInterface;
using CandleInterval = QuikLuaConnector.DataStructures.CandleInterval;

namespace IxriLia.Connector
{
    /// <summary>
    /// Routes each call by account or firm code. Codes starting with "EMUACC" (accounts) or
    /// "EMUFIRM" (firms) go to TradeEmulator. Everything else goes to the wrapped connector. Market
    /// data, subscriptions, indicators and candles always use the wrapped connector, whatever the
    /// account.
    /// </summary>
    class EmulatorSupportAdapter : IConnectorAdapter
    {
        /// <summary>
        /// The wrapped connector is set once in the constructor and is never replaced. Its state,
        /// start/stop and connection flags are reported as the adapter's own.
        /// </summary>
        private IConnectorAdapter Connector;
        public EmulatorSupportAdapter(IConnectorAdapter Connector)         
        {
            this.Connector = Connector;

            // Each handler reads the adapter's event when it is raised, not when it is subscribed.
            // So subscribers added to the adapter later still get every event. The handlers are
            // never removed, so the wrapped connector keeps this adapter reachable for as long as
            // the connector lives.
            Connector.StateChanged += (s, e) => { StateChanged?.Invoke(s, e); };                       
            Connector.TerminalConnectionStateChanged += () => { TerminalConnectionStateChanged?.Invoke(); };             
            Connector.ErrorException += (s, e) => { ErrorException?.Invoke(s, e); };
            Connector.Error += (s, e) => { Error?.Invoke(s, e); };
            Connector.CompleteAdding += () => { CompleteAdding?.Invoke(); };
            Connector.OnOrder += (o, n) => { OnOrder?.Invoke(o, n); };
            Connector.OnStopOrder += (o, n) => { OnStopOrder?.Invoke(o, n); };
            Connector.OnTrade += (t) => { OnTrade?.Invoke(t); };
            Connector.OnPositionChanged += (p) => { OnPositionChanged?.Invoke(p); };
            // Quotes, prices, instrument params, money limits and futures limits are relayed only
            // from the wrapped connector. TradeEmulator events are not hooked for these.
            Connector.OnQuote += (q) => { OnQuote?.Invoke(q); };
            Connector.OnTransReply += (t) => { OnTransReply?.Invoke(t); };
            Connector.OnDepoLimit += (d) => { OnDepoLimit?.Invoke(d); };
            Connector.OnFuturesClientHolding += (f) => { OnFuturesClientHolding?.Invoke(f); };
            Connector.OnMoneyLimit += (m) => { OnMoneyLimit?.Invoke(m); };
            Connector.OnMoneyLimitDelete += (m) => { OnMoneyLimitDelete?.Invoke(m); };
            Connector.OnFuturesLimit += (f) => { OnFuturesLimit?.Invoke(f); };
            Connector.OnFuturesLimitDelete += (f) => { OnFuturesLimitDelete?.Invoke(f); };
            Connector.OnPrice += (p) => { OnPrice?.Invoke(p); };
            Connector.OnParam += (p) => { OnParam?.Invoke(p); };

            // Order, stop-order, trade, position, transaction-reply, depo-limit and holding events
            // from TradeEmulator are raised on the same adapter events as live ones. Handlers
            // cannot tell the source from the event itself; they have to look at the account in
            // the payload.
            TradeEmulator.OnOrder += (o, n) => { OnOrder?.Invoke(o, n); };
            TradeEmulator.OnStopOrder += (o, n) => { OnStopOrder?.Invoke(o, n); };
            TradeEmulator.OnTrade += (t) => { OnTrade?.Invoke(t); };
            TradeEmulator.OnPositionChanged += (p) => { OnPositionChanged?.Invoke(p); };
            TradeEmulator.OnTransReply += (t) => { OnTransReply?.Invoke(t); };
            TradeEmulator.OnDepoLimit += (dl) => { OnDepoLimit?.Invoke(dl); };
            TradeEmulator.OnFuturesClientHolding += (f) => { OnFuturesClientHolding?.Invoke(f); };
        }

        /// <summary>
        /// This prefix test is the single routing rule for account-based calls. The match is
        /// case-sensitive, so "emuacc1" goes live. An empty account goes live. A null account
        /// throws NullReferenceException, not an argument error.
        /// </summary>
        private bool IsEmulator(string Account)
        {
            // StartsWith(string) without a StringComparison compares using the current culture.
            return Account.StartsWith("EMUACC");
        }

        public global::Connector.ConnectorState ConnectorState { get { return Connector.ConnectorState; } }

        public void Start()
        {
            Connector.Start();
        }

        public void Stop()
        {
            Connector.Stop();
        }

        public bool IsCompleteAdding
        {
            get { return Connector.IsCompleteAdding; }
        }

        public bool IsTerminalConnected
        {
            get { return Connector.IsTerminalConnected; }
        }        

        public bool IsServerTimeReceived
        {
            get { return Connector.IsServerTimeReceived; }
        }

        /// <summary>
        /// Возвращает последнее полученное с сервера время.
        /// </summary>
        public DateTime ServerDateTime
        {
            get { return Connector.ServerDateTime; }
        }


        /// <summary>
        /// Происходит, когда все данные загружены, и главное окно переключается с окна "Идет подключение" на свое содержимое
        /// </summary>
        public event Void_Handler CompleteAdding;

        /// <summary>
        /// Происходит, когда изменилось состояние коннектора
        /// </summary>
        public event EventHandler<global::Connector.ConnectorStateChangedEventArgs> StateChanged;

        /// <summary>
        /// Происходит, когда квик подключается/отключается от сервера QUIK, или когда сервер QUIK подключается/отключается от сервера брокера.  
        /// </summary>
        public event Void_Handler TerminalConnectionStateChanged;


        /// <summary>
        /// Возникает при возникновении внутренней ошибки
        /// </summary>
        public event EventHandler<global::Connector.ExceptionEventArgs> ErrorException;

        /// <summary>
        /// Возникает, когда есть неисправимая ошибка
        /// </summary>
        public event EventHandler<global::Connector.ErrorEventArgs> Error;


        public event Order_Handler OnOrder;

        public event StopOrder_Handler OnStopOrder;

        public event Trade_Handler OnTrade;


        /// <summary>
        /// Происходит при изменении позиции
        /// </summary>
        public event Position_Handler OnPositionChanged;


        public event Quote_Handler OnQuote;

        public event TransReply_Handler OnTransReply;

        public event DepoLimit_Handler OnDepoLimit;

        public event FuturesClientHolding_Handler OnFuturesClientHolding;

        public event MoneyLimit_Handler OnMoneyLimit;

        /// <summary>
        /// Происходит, в системе удаляется лимит по денежным средствам
        /// </summary>
        public event MoneyLimit_Handler OnMoneyLimitDelete;

        /// <summary>
        /// Происходит каждый раз, когда в системе регистрируется лимит по срочному рынку
        /// </summary>
        public event FuturesLimit_Handler OnFuturesLimit;

        public event FuturesLimit_Handler OnFuturesLimitDelete;

        public event OnPrice_Handler OnPrice;


        /// <summary>
        /// Происходит при получении параметров инструмента
        /// </summary>
        public event OnParam_Handler OnParam;




        /// <summary>
        /// In any mode other than LIVE this returns an empty array, never null, so callers can
        /// enumerate the result without a null check.
        /// </summary>
        public string[] getClassesList(StrategyInterface.TradeMode Mode)
        {

            // The mode is passed on as LIVE explicitly rather than forwarding the argument. This
            // branch is only reached when the two are equal anyway.
            if (Mode == StrategyInterface.TradeMode.Real)
                return Connector.getClassesList(StrategyInterface.TradeMode.Real);
            else
                return new string[0];
        }


        /// <summary>
        /// As with getClassesList, non-LIVE modes get an empty array and no call reaches the
        /// connector.
        /// </summary>
        public string[] getClassSecurities(StrategyInterface.TradeMode Mode, string ClassCode)
        {

            if (Mode == StrategyInterface.TradeMode.Real)
                return Connector.getClassSecurities(StrategyInterface.TradeMode.Real, ClassCode);
            else
                return new string[0];
        }


        /// <summary>
        /// Возвращает значение, колноки param_name из таблицы Сведения о текущих торгах, доступные в QUIK через API.
        /// </summary>
        /// <typeparam name="T">Ожидаемый тип значения (Строка, дробное число, целое число, дата время)</typeparam>
        /// <param name="class_code">код класса</param>
        /// <param name="sec_code">код инструмента</param>
        /// <param name="param_name">параметр</param>
        public T getParam<T>(string class_code, string sec_code, StrategyInterface.SecurityParams param_name)
        {
            return Connector.getParam<T>(class_code, sec_code, param_name);
        }





        /// <summary>
        /// Возвращает информацию о позиции клиента по инструменту.
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="sec_code">Идентификатор инструмента</param>
        public StrategyInterface.IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind)
        {
            // Only the account decides routing here. client_code, class_code and limit_kind are
            // passed through unchanged to whichever side is chosen.
            if (IsEmulator(account))
                return TradeEmulator.getPosition(client_code, account, class_code, sec_code, limit_kind);
            else
                return Connector.getPosition(client_code, account, class_code, sec_code, limit_kind);
        }


        /// <summary>
        /// Goes through the string overload so the account check is made in one place. A null
        /// sec_info throws before any routing.
        /// </summary>
        public StrategyInterface.IPositionInfo getPosition(StrategyInterface.ISecInfo sec_info)
        {
            return getPosition(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, sec_info.LimitKind);
        }


        /// <summary>
        /// Возвращает информацию о позиции по срочному рынку для срочного счета клиента.
        /// </summary>
        /// <param name="firmid">Код фирмы</param>
        /// <param name="account">Код счета в торговой системе</param>
        /// <param name="sec_code">Код бумаги в торговой системе</param>
        public IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code)
        {
            // Routing depends on the account only; firmid is not checked here, unlike
            // getFuturesLimit.
            if (IsEmulator(account))
                return TradeEmulator.getFuturesHolding(firmid, account, sec_code);
            else
                return Connector.getFuturesHolding(firmid, account, sec_code);
        }

        /// <summary>
        /// Unlike the position and order wrappers, this overload passes sec_info on as a whole.
        /// Each side reads the fields it needs itself.
        /// </summary>
        public StrategyInterface.IFuturesClientHolding getFuturesHolding(StrategyInterface.ISecInfo sec_info)
        {
            if (IsEmulator(sec_info.Account))
                return TradeEmulator.getFuturesHolding(sec_info);
            else
                return Connector.getFuturesHolding(sec_info);
        }



        /// <summary>
        /// Запрашивает информацию о лимите клиента по бумаге
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Код счета</param>
        /// <param name="firmid">Код фирмы</param>
        /// <param name="limit_kind">Количество дней до завершения расчётов по сделкам (для определения того, на какую дату получать обобщённый лимит)</param>
        /// <param name="sec_code">Код бумаги</param>
        public IDepoLimit getDepoEx(string client_code, string account, string firmid, int limit_kind, string sec_code)
        {
            // Routing depends only on the account, even though a firm code is passed as well. An
            // "EMUFIRM" firm with a live account goes to the wrapped connector.
            if (IsEmulator(account))
                return TradeEmulator.getDepoEx(client_code, account, firmid, limit_kind, sec_code);
            else
                return Connector.getDepoEx(client_code, account, firmid, limit_kind, sec_code);
        }

        public IDepoLimit getDepoEx(ISecInfo sec_info)
        {
            if (IsEmulator(sec_info.Account))
                return TradeEmulator.getDepoEx(sec_info);
            else
                return Connector.getDepoEx(sec_info);
        }

        /// <summary>
        /// Возвращает информацию о денежных лимитах по коду фирмы
        /// </summary>
        /// <param name="firm_id">Код фирмы</param>
        public IMoneyLimit[] getMoney(string firm_id)
        {
            // Money calls have no account argument, so the firm prefix decides. A null firm_id
            // throws NullReferenceException.
            if (firm_id.StartsWith("EMUFIRM"))
                return TradeEmulator.getMoney(firm_id);
            else
                return Connector.getMoney(firm_id);

        }


        /// <summary>
        /// Возвращает информацию о денежных лимитах
        /// </summary>
        /// <param name="firm_id">Код фирмы</param>
        /// <param name="client_code">Код клиента</param>
        /// <param name="tag">Код лимита</param>
        /// <param name="curr_code">Код валюты расчетов</param>
        /// <param name="limit_kind">День расчетов по сделкам</param>
        public IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
        {
            // Uses the same firm-prefix rule as getMoney; client_code is not inspected.
            if (firm_id.StartsWith("EMUFIRM"))
                return TradeEmulator.getMoneyLimit(firm_id, client_code, tag, curr_code, limit_kind);
            else
                return Connector.getMoneyLimit(firm_id, client_code, tag, curr_code, limit_kind);
        }



        /// <summary>
        /// Возвращает информацию о клиентском лимите по срочному рынку
        /// </summary>
        /// <param name="firmid">Код фирмы</param>
        /// <param name="account">Код клиента</param>
        /// <param name="limit_type">Тип лимита (разные типы в зависимости от фирмы)</param>
        /// <param name="currcode">Код валюты лимитов RUR или SUR</param>
        public IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode)
        {
            // Either an emulator account or an emulator firm is enough to route to TradeEmulator.
            // For example, firm "EMUFIRM1" with a live account goes to the emulator. If account is
            // null, the check throws before the firm is looked at.
            if (IsEmulator(account) || firmid.StartsWith("EMUFIRM"))
                return TradeEmulator.getFuturesLimit(firmid, account, limit_type, currcode);
            else
                return Connector.getFuturesLimit(firmid, account, limit_type, currcode);
        }


        /// <summary>
        /// Возвращает информацию о инструменте
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код инструмента</param>
        public ISecurityInfo getSecurityInfo(string class_code, string sec_code)
        {
            // Security info has no account, so it always comes from the wrapped connector, even
            // for emulated trading.
            return Connector.getSecurityInfo(class_code, sec_code);
        }



        public IQuoteL2 getQuoteLevel2(string class_code, string sec_code)
        {
            return Connector.getQuoteLevel2(class_code, sec_code);
        }


        public bool SubscribeL2Quotes(string class_code, string sec_code)
        {
            return Connector.SubscribeL2Quotes(class_code, sec_code);
        }

        public bool UnSubscribeL2Quotes(string class_code, string sec_code)
        {
            return Connector.UnSubscribeL2Quotes(class_code, sec_code);
        }

        public bool ServerSubscribeL2Quotes(string class_code, string sec_code)
        {
            return Connector.ServerSubscribeL2Quotes(class_code, sec_code);
        }



        public bool IsSubscribedL2Quotes(string class_code, string sec_code)
        {
            return Connector.IsSubscribedL2Quotes(class_code, sec_code);

        }


        public bool SubscribeOnParam(string class_code, string sec_code, SecurityParams[] @params)
        {
            return Connector.SubscribeOnParam(class_code, sec_code, @params);
        }

        public bool UnSubscribeOnParam(string class_code, string sec_code)
        {
            return Connector.UnSubscribeOnParam(class_code, sec_code);
        }




        /// <summary>
        /// Возвращает все транзакции по клиенту, счету по инструменту
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Код счета</param>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код инструмента</param>
        public ITransactionReply[] getTransactions(string client_code, string account, string class_code, string sec_code)
        {
            // Transactions of an emulated account come only from TradeEmulator; the live history
            // is not merged in.
            if (IsEmulator(account))
                return TradeEmulator.getTransactions(client_code, account, class_code, sec_code);
            else
                return Connector.getTransactions(client_code, account, class_code, sec_code);
        }

        public ITransactionReply[] getTransactions(ISecInfo sec_info, int last_seconds)
        {
            if (IsEmulator(sec_info.Account))
                return TradeEmulator.getTransactions(sec_info, last_seconds);
            else
                return Connector.getTransactions(sec_info, last_seconds);
        }

        /// <summary>
        /// The transaction ID alone does not select the source; the account decides which store is
        /// searched.
        /// </summary>
        public ITransactionReply getTransaction(string Account, long TransID)
        {
            if (IsEmulator(Account))
                return TradeEmulator.getTransaction(Account, TransID);
            else
                return Connector.getTransaction(Account, TransID);
        }

        /// <summary>
        /// Возвращает все торговые счета (РЕАЛ / ЭМУЛЯЦИЯ)
        /// </summary>
        public ITradeAccountInfo[] getTradeAccounts(TradeMode Mode)
        {
            // Every mode other than LIVE returns the emulator's accounts. The mode value itself is
            // not passed to TradeEmulator.
            if (Mode == StrategyInterface.TradeMode.Real)
                return Connector.getTradeAccounts(StrategyInterface.TradeMode.Real);
            else
                return TradeEmulator.getTradeAccounts();

        }
        /// <summary>
        /// Возвращает информацию о торговом счете
        /// </summary>
        public ITradeAccountInfo getTradeAccount(string account_id)
        {
            // A single account lookup follows the account prefix, not a mode. So an "EMUACC" id is
            // found here even if getTradeAccounts was called with LIVE.
            if (IsEmulator(account_id))
                return TradeEmulator.getTradeAccount(account_id);
            else
                return Connector.getTradeAccount(account_id);
        }


        /// <summary>
        /// Возвращает информацию о портфеле клиента
        /// </summary>
        /// <param name="firm_id">Код фирмы</param>
        /// <param name="client_code">Код клиента</param>
        /// <param name="limit_kind">День расчетов по сделкам</param>
        public IPortfolioInfo getPortfolioInfo(string firm_id, string client_code, int limit_kind)
        {
            // Portfolio calls are routed by firm prefix, in the same way as the money limits.
            if (firm_id.StartsWith("EMUFIRM"))
                return TradeEmulator.getPortfolioInfo(firm_id, client_code, limit_kind);
            else
                return Connector.getPortfolioInfo(firm_id, client_code, limit_kind);
        }




        /// <summary>
        /// Возвращает информацию о портфеле клиента (расширенная субструктура)
        /// </summary>
        /// <param name="firm_id">Код фирмы</param>
        /// <param name="client_code">Код клиента</param>
        /// <param name="limit_kind">День расчетов по сделкам</param>
        public IPortfolioInfoEx getPortfolioInfoEx(string firm_id, string client_code, int limit_kind)
        {
            if (firm_id.StartsWith("EMUFIRM"))
                return TradeEmulator.getPortfolioInfoEx(firm_id, client_code, limit_kind);
            else
                return Connector.getPortfolioInfoEx(firm_id, client_code, limit_kind);
        }


        /// <summary>
        /// Возвращает полностью исполненные сделки (РЕАЛ / ЭМУЛЯЦИЯ)
        /// </summary>
        public ITrade[] getTrades(TradeMode Mode)
        {
            // Here the caller's Mode is forwarded unchanged; the other mode checks pass LIVE
            // explicitly. Any non-LIVE value returns every emulator trade, with no account filter.
            if (Mode == StrategyInterface.TradeMode.Real)
                return Connector.getTrades(Mode);
            else
                return TradeEmulator.getTrades();
        }

        /// <summary>
        /// Возвращает все полностью исполненные сделки клиента.
        /// </summary>
        /// <param name="client_code">Код клиента (пустая строка - торговый счет)</param>
        /// <param name="account">Код счета</param>
        public ITrade[] getTrades(string client_code, string account)
        {
            // client_code may be an empty string for the trading account. It is passed through as
            // is; only account is checked.
            if (IsEmulator(account))
                return TradeEmulator.getTrades(client_code, account);
            else
                return Connector.getTrades(client_code, account);
        }


        /// <summary>
        /// Возвращает все полностью исполненные сделки клиента по инструменту
        /// </summary>
        /// <param name="client_code">Код клиента (пустая строка - торговый счет)</param>
        /// <param name="account">Код счета</param>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код инструмента</param>
        public ITrade[] getTrades(string client_code, string account, string class_code, string sec_code)
        {
            if (IsEmulator(account))
                return TradeEmulator.getTrades(client_code, account, class_code, sec_code);
            else
                return Connector.getTrades(client_code, account, class_code, sec_code);
        }


        public ITrade[] getTrades(ISecInfo sec_info)
        {
            // Delegates to the string overload, so routing follows sec_info.Account.
            return getTrades(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }



        public IOrder getOrder(string Account, long OrderNum)
        {
            // Order numbers from the two sources are looked up separately. The account must match
            // the side that issued the number.
            if (IsEmulator(Account))
                return TradeEmulator.getOrder(Account, OrderNum);
            else
                return Connector.getOrder(Account, OrderNum);
        }

        public IOrder[] getOrders(string client_code, string account, string class_code, string sec_code)
        {
            if (IsEmulator(account))
                return TradeEmulator.getOrders(client_code, account, class_code, sec_code);
            else
                return Connector.getOrders(client_code, account, class_code, sec_code);
        }

        public IOrder[] getOrders(ISecInfo sec_info)
        {
            // Delegates to the string overload, so routing follows sec_info.Account.
            return getOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code)
        {
            // Active orders of an emulated account are taken only from TradeEmulator.
            if (IsEmulator(account))
                return TradeEmulator.getActiveOrders(client_code, account, class_code, sec_code);
            else
                return Connector.getActiveOrders(client_code, account, class_code, sec_code);
        }

        public IOrder[] getActiveOrders(ISecInfo sec_info)
        {
            // Delegates to the string overload, so routing follows sec_info.Account.
            return getActiveOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }





        public IStopOrder getStopOrder(string Account, long OrderNum)
        {
            // Stop-order numbers, like order numbers, are looked up only on the side chosen by the
            // account.
            if (IsEmulator(Account))
                return TradeEmulator.getStopOrder(Account, OrderNum);
            else
                return Connector.getStopOrder(Account, OrderNum);
        }

        public IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            if (IsEmulator(account))
                return TradeEmulator.getStopOrders(client_code, account, class_code, sec_code);
            else
                return Connector.getStopOrders(client_code, account, class_code, sec_code);
        }

        public IStopOrder[] getStopOrders(ISecInfo sec_info)
        {
            // Delegates to the string overload, so routing follows sec_info.Account.
            return getStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            if (IsEmulator(account))
                return TradeEmulator.getActiveStopOrders(client_code, account, class_code, sec_code);
            else
                return Connector.getActiveStopOrders(client_code, account, class_code, sec_code);
        }

        public IStopOrder[] getActiveStopOrders(ISecInfo sec_info)
        {
            // Delegates to the string overload, so routing follows sec_info.Account.
            return getActiveStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }


        /// <summary>
        /// Возвращает массив последних значений индикатора и времена каждой точки значений
        /// </summary>
        /// <param name="IndicatorID">идентификатор индикатора</param>
        /// <param name="Count">необходимое Количество</param>
        /// <param name="Error">сообщение об ошибке</param>
        /// <returns>массив значений</returns>
        public IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error)
        {
            // Indicator data has no account and always comes from the wrapped connector. error is
            // assigned by the connector call.
            return Connector.getIndicatorValues(IndicatorID, Count, out Error);
        }

        /// <summary>
        /// Возвращает массив последних значений индикатора и времена каждой точки значений
        /// </summary>
        /// <param name="indicator_id">идентификатор индикатора</param>
        /// <param name="from">начальное время</param>
        /// <param name="to">конечное время (если временя ПОЗДЕЕ чем текущее на сервере QUIK - значение, возвращаемое для границы самое последнее, без ошибки)</param>
        /// <param name="error">сообщение об ошибке</param>
        /// <returns>массив значений</returns>
        public IIndicatorValueEx[] getIndicatorValues(string indicator_id, DateTime from, DateTime to, out string error)
        {
            return Connector.getIndicatorValues(indicator_id, from, to, out error);
        }


        /// <summary>
        /// Возвращает сдвиг индикатора (линии).
        /// Так, для индикатора RSI(0, 30, Simple, Close) смещение равно 30
        /// Так, для индикатора Envelopes(0, 20, 30, Close) смещение равно 30
        /// Так, для упрощенного ценового индикатора (0, Bar, Close) смещение равно 0
        /// </summary>
        /// <param name="indicator_id">идентификатор индикатора</param>
        /// <param name="error">сообщение об ошибке</param>
        /// <returns>сдвиг для заданного индикатора</returns>
        public int getIndicatorShift(string indicator_id, out string error)
        {
            // The shift is whatever the connector reports. For RSI(0, 30, Simple, Close) it is 30;
            // for the plain price indicator it is 0.
            return Connector.getIndicatorShift(indicator_id, out error);
        }

        /// <summary>
        /// Возвращает из графика последние требуемые элементы ЦеновогоОбъема (прим.: если значений меньше - то <paramref name="Error"/> будет содержать текст)
        /// </summary>
        public ICandleInfo[] getPriceCandles(string indicator_id, int count, out string Error)
        {
            return Connector.getPriceCandles(indicator_id, count, out Error);
        }


        /// <summary>
        /// Возвращает из графика требуемые элементы ЦеновогоОбъема за интервал дат
        /// </summary>
        public ICandleInfo[] getPriceCandles(string indicator_id, DateTime from, DateTime to, out string error)
        {
            return Connector.getPriceCandles(indicator_id, from, to, out error);
        }


        /// <summary>
        /// Возвращает свечи за период от АСИНХРОННО
        /// </summary>
        public void getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<ICandleInfo[]> callback, System.Threading.CancellationToken cToken, Action<int> progress)
        {
            // Asynchronous. The callback, progress reporting and cancellation are handled entirely
            // by the wrapped connector.
            Connector.getCandles(class_code, sec_code, from, to, interval, callback, cToken, progress);
        }

        public void getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<ICandleInfo[]> callback)
        {
            Connector.getCandles(class_code, sec_code, from, to, interval, callback);
        }

        /// <summary>
        /// Возвращает свечи за период от
        /// </summary>
        public ICandleInfo[] getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval)
        {
            // Candles for emulated trading are also taken from the live connector, since this call
            // has no account argument.
            return Connector.getCandles(class_code, sec_code, from, to, interval);
        }


        /// <summary>
        /// Расчитывает максимально возможное количество лотов для покупки/продажи по цене или рынку.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код инструмента</param>
        /// <param name="client_code">код клиента</param>
        /// <param name="account">код счета</param>
        /// <param name="price">цена, если по цене</param>
        /// <param name="operation">операция</param>
        /// <param name="is_market">если по рынку - цена игнорируется</param>
        public IMaxBuySell CalcBuySell(string class_code, string sec_code, string client_code, string account, decimal price, Operation operation, bool is_market = false)
        {
            // The emulated maximum is computed by TradeEmulator from its own limits, not from live
            // ones.
            if (IsEmulator(account))
                return TradeEmulator.CalcBuySell(class_code, sec_code, client_code, account, price, operation, is_market);
            else
                return Connector.CalcBuySell(class_code, sec_code, client_code, account, price, operation, is_market);
        }

        public IMaxBuySell CalcBuySell(ISecInfo sec_info, decimal price, Operation operation, bool is_market = false)
        {
            // Delegates to the string overload, so routing follows sec_info.Account.
            return CalcBuySell(sec_info.ClassCode, sec_info.SecCode, sec_info.ClientCode, sec_info.Account, price, operation, is_market);
        }


        /// <summary>
        /// Отправить новую заявку,  обязательные параметры Счет, Клиент, Класс, Инструмент,  Операция (Купить/продать), цена, количество
        /// </summary>
        /// <param name="Account">Счет</param>
        /// <param name="ClientCode">Код клиента</param>
        /// <param name="ClassCode">Код класса</param>
        /// <param name="SecCode">Код бумаги</param>
        /// <param name="type">Операция (Купить/продать)</param>
        /// <param name="price">Цена</param>
        /// <param name="quantity">Количество</param>
        /// <param name="Owner">Владелец</param>
        /// <param name="Info">Комментарий</param>
        public long SendOrder(string Account, string ClientCode, string ClassCode, string SecCode, Operation type, decimal price, int quantity, TransOwner Owner, string Info)
        {
            // The emulator returns an object rather than an ID. Its TransID is returned here.
            if (IsEmulator(Account))
            {
                var o = TradeEmulator.SendOrder(Account, ClientCode, ClassCode, SecCode, type, price, quantity, Owner, Info);
                // A null result from TradeEmulator becomes 0, so callers have to treat 0 as "no
                // transaction created".
                return (o != null) ? o.TransID : 0;
            }
            else
                return Connector.SendOrder(Account, ClientCode, ClassCode, SecCode, type, price, 1, Owner, Info);
        }

        public long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string info)
        {
            // The emulator overload already returns an ID here, so no null check is needed on this
            // path.
            if (IsEmulator(sec_info.Account))
                return TradeEmulator.SendOrder(sec_info, type, price, quantity, owner, info);
            else
                return Connector.SendOrder(sec_info, type, price, 1, owner, info);
        }

        public long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity)
        {
            if (IsEmulator(sec_info.Account))
                return TradeEmulator.SendOrder(sec_info, type, price, quantity);
            else
                return Connector.SendOrder(sec_info, type, price, 1);
        }

        public long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string info, object Tag)
        {
            if (IsEmulator(sec_info.Account))
                return TradeEmulator.SendOrder(sec_info, type, price, quantity, owner, info, Tag);
            else
                return Connector.SendOrder(sec_info, type, price, 1, owner, info, Tag);
        }

        /// <summary>
        /// Отменить заявку
        /// </summary>
        /// <param name="Account">Счет</param>
        /// <param name="ClassCode">Код класса</param>
        /// <param name="SecCode">Код бумаги</param>
        /// <param name="OrderNum">Номер заявки в торговой системе, определяющий заявку для отмены</param>
        public long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum)
        {
            // Cancellation is routed by the account, not by the order number. Passing a live order
            // number with an emulator account makes TradeEmulator handle the call.
            if (IsEmulator(Account))
                return TradeEmulator.KillOrder(Account, ClassCode, SecCode, OrderNum);
            else
                return Connector.KillOrder(Account, ClassCode, SecCode, OrderNum);
        }



        public long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason)
        {
            if (IsEmulator(Account))
                return TradeEmulator.KillOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason);
            else
                return Connector.KillOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason);
        }

        public long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag)
        {
            if (IsEmulator(Account))
                return TradeEmulator.KillOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, Tag);
            else
                return Connector.KillOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, Tag);
        }

        /// <summary>
        /// Bulk cancellation affects only the side chosen by the account; live and emulated orders
        /// are never cancelled together.
        /// </summary>
        public void KillAllOrders(string client_code, string account, string class_code, string sec_code)
        {
            if (IsEmulator(account))
                TradeEmulator.KillAllOrders(client_code, account, class_code, sec_code);
            else
                Connector.KillAllOrders(client_code, account, class_code, sec_code);
        }

        public void KillAllOrders(string client_code, string account, string class_code, string sec_code, TransOwner owner, string reason)
        {
            if (IsEmulator(account))
                TradeEmulator.KillAllOrders(client_code, account, class_code, sec_code, owner, reason);
            else
                Connector.KillAllOrders(client_code, account, class_code, sec_code, owner, reason);
        }

        public void KillAllOrders(ISecInfo sec_info)
        {
            if (IsEmulator(sec_info.Account))
                TradeEmulator.KillAllOrders(sec_info);
            else
                Connector.KillAllOrders(sec_info);
        }

        public void KillAllOrders(ISecInfo sec_info, TransOwner owner, string reason)
        {
            if (IsEmulator(sec_info.Account))
                TradeEmulator.KillAllOrders(sec_info, owner, reason);
            else
                Connector.KillAllOrders(sec_info, owner, reason);
        }



        /// <summary>
        /// Создать новую стоп-заявку
        /// </summary>
        /// <param name="StopType">Тип стоп-заявки</param>
        /// <param name="type">Операция (Купить/продать)</param>
        /// <param name="Owner">Владелец</param>
        /// <param name="Info">Комментарий</param>
        /// <param name="Account">Код счета</param>
        /// <param name="ClientCode">Код клиента</param>
        /// <param name="ClassCode">Код класса</param>
        /// <param name="SecCode">Код инструмента</param>
        /// <param name="price">Цена</param>
        /// <param name="stopprice">Цена-активатор</param>
        /// <param name="takeprice">Цена-тейкпроифт </param>
        /// <param name="quantity">Количество бумаг / контрактов</param>
        /// <param name="offset">Отступ от min/max цены</param>
        /// <param name="offset_is_percent">Отступ в %</param>
        /// <param name="spread">Защитный спрэд</param>
        /// <param name="spread_is_percent">Защитный спрэд в %</param>
        /// <param name="expiry_today">Срок действия сегодня</param>
        /// <param name="kill_if_linked_order_partly_filled">Отменить связанную заявку при выполнении хотя бы части</param>
        public long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true)
        {
            // Routing is by Account only, with all the stop parameters forwarded in the same order
            // to either side.
            if (IsEmulator(Account))
                return TradeEmulator.NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, kill_if_linked_order_partly_filled);
            else
                return Connector.NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, 1, offset, offset_is_percent, spread, spread_is_percent, expiry_today, kill_if_linked_order_partly_filled);
        }


        /// <summary>
        /// Создать новую стоп-заявку
        /// </summary>
        /// <param name="StopType">Тип стоп-заявки</param>
        /// <param name="type">Операция (Купить/продать)</param>
        /// <param name="Owner">Владелец</param>
        /// <param name="Info">Комментарий</param>
        /// <param name="Account">Код счета</param>
        /// <param name="ClientCode">Код клиента</param>
        /// <param name="ClassCode">Код класса</param>
        /// <param name="SecCode">Код инструмента</param>
        /// <param name="price">Цена</param>
        /// <param name="stopprice">Цена-активатор</param>
        /// <param name="takeprice">Цена-тейкпроифт </param>
        /// <param name="quantity">Количество бумаг / контрактов</param>
        /// <param name="offset">Отступ от min/max цены</param>
        /// <param name="offset_is_percent">Отступ в %</param>
        /// <param name="spread">Защитный спрэд</param>
        /// <param name="spread_is_percent">Защитный спрэд в %</param>
        /// <param name="expiry_date">Срок действия</param>
        /// <param name="kill_if_linked_order_partly_filled">Отменить связанную заявку при выполнении хотя бы части</param>
        public long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true)
        {
            if (IsEmulator(Account))
                return TradeEmulator.NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
            else
                return Connector.NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, 1, offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
        }


        public long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true)
        {
            // Calls the account-routed overload above, so the emulator check happens there.
            return NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, 1, offset, offset_is_percent, spread, spread_is_percent, expiry_today, kill_if_linked_order_partly_filled);
        }

        public long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true)
        {
            return NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, 1, offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
        }



        public long NewStopOrder(ISettings sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled = true)
        {
            // sec_info is cast to ISecInfo only to read the account. An ISettings that does not
            // implement ISecInfo throws InvalidCastException before any routing. The uncast object
            // is what gets passed on.
            if (IsEmulator(((ISecInfo)sec_info).Account))
                return TradeEmulator.NewStopOrder(sec_info, StopType, type, Owner, Info, price, stopprice, takeprice, quantity, kill_if_linked_order_partly_filled);
            else
                return Connector.NewStopOrder(sec_info, StopType, type, Owner, Info, price, stopprice, takeprice, 1, kill_if_linked_order_partly_filled);
        }


        /// <summary>
        /// Снять стоп-заявку
        /// </summary>
        /// <param name="Account">Код счета</param>
        /// <param name="ClassCode">Код класса</param>
        /// <param name="SecCode">Код инструмента</param>
        /// <param name="OrderNum">Номер заявки</param>
        public long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum)
        {
            // Stop-order cancellation follows the same account rule as order cancellation.
            if (IsEmulator(Account))
                return TradeEmulator.KillStopOrder(Account, ClassCode, SecCode, OrderNum);
            else
                return Connector.KillStopOrder(Account, ClassCode, SecCode, OrderNum);
        }

        public long KillStopOrder(ISecInfo sec_info, long OrderNum, TransOwner Owner, string Reason)
        {
            if (IsEmulator(sec_info.Account))
                return TradeEmulator.KillStopOrder(sec_info, OrderNum, Owner, Reason);
            else
                return Connector.KillStopOrder(sec_info, OrderNum, Owner, Reason);
        }

        public long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason)
        {
            if (IsEmulator(Account))
                return TradeEmulator.KillStopOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason);
            else
                return Connector.KillStopOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason);
        }

        public long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag)
        {
            if (IsEmulator(Account))
                return TradeEmulator.KillStopOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, Tag);
            else
                return Connector.KillStopOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, Tag);
        }

        public void KillAllStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            if (IsEmulator(account))
                TradeEmulator.KillAllStopOrders(client_code, account, class_code, sec_code);
            else
                Connector.KillAllStopOrders(client_code, account, class_code, sec_code);
        }

        /// <summary>
        /// Passes sec_info on whole; each side reads its own fields.
        /// </summary>
        public void KillAllStopOrders(ISecInfo sec_info)
        {
            if (IsEmulator(sec_info.Account))
                TradeEmulator.KillAllStopOrders(sec_info);
            else
                Connector.KillAllStopOrders(sec_info);
        }

        public void KillAllStopOrders(ISecInfo sec_info, TransOwner Owner, string Reason)
        {
            if (IsEmulator(sec_info.Account))
                TradeEmulator.KillAllStopOrders(sec_info, Owner, Reason);
            else
                Connector.KillAllStopOrders(sec_info, Owner, Reason);
        }
    }
}
