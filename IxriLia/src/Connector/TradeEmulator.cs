using StrategyInterface;
using IxriLia.Connector.DataStructures;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IxriLia.Threading;
using System.Threading;
using System.Threading.Tasks;
using IxriLia.Components;
using IxriLia.Components.Log;

namespace IxriLia.Connector
{
    /// <summary>
    /// Торговый эмулятор
    /// </summary>
    public static class TradeEmulator
    {
        #region Константы
        /// <summary>
        /// Префикс для эмулируемого торгового счета.
        /// Идентификатор счета будет состоять из префикса и ID модуля.
        /// </summary>
        public const string EMUACC_PREFIX = "EMUACC";
        /// <summary>
        /// Префикс для эмулируемого фирматоргового счета.
        /// Идентификатор фирмы будет состоять из префикса и ID модуля.
        /// </summary>
        public const string EMUFIRM_PREFIX = "EMUFIRM";
        #endregion

        #region Переменные
        #region internal
        /// <summary>
        /// Created in the static constructor with a 500 ms due time and period; holding it in a
        /// static field keeps the timer referenced so the garbage collector does not stop its
        /// callbacks.
        /// </summary>
        private static System.Threading.Timer timer;

        /// <summary>
        /// One commission entry per emulated account, its Account built as EMUACC_PREFIX, an
        /// underscore and the settings id; CalculateExchangeCommission and
        /// CalculateBrokerCommission charge 0 for an account with no entry here.
        /// </summary>
        private static ThreadSafeCollection<CommissionsInfo> Commissions_List = new ThreadSafeCollection<CommissionsInfo>();
        /// <summary>
        /// Every reply built by SendOrder (when it is given no transaction id), NewStopOrder,
        /// KillOrder and KillStopOrder; the kill methods search it for an earlier kill of the same
        /// order, and entries leave it only through ClearSecData.
        /// </summary>
        private static ThreadSafeCollection<TransactionReply> Transactions = new ThreadSafeCollection<TransactionReply>();
        /// <summary>
        /// Orders are never removed on fill or kill: their State moves from Active to Complete or
        /// Killed in place, and UpdateOrders and the lookups filter on State. Only ClearSecData
        /// deletes them.
        /// </summary>
        private static ThreadSafeCollection<Order> Orders_List = new ThreadSafeCollection<Order>();
        /// <summary>
        /// Trades in booking order; UpdateFuturesClientHolding splits them by server date, and the
        /// getTrades overloads sort them by time and trade number.
        /// </summary>
        private static ThreadSafeCollection<Trade> Trades_List = new ThreadSafeCollection<Trade>();
        /// <summary>
        /// Stop orders likewise stay here after they trigger, expire or are killed; UpdateOrders
        /// scans only those still Active.
        /// </summary>
        private static ThreadSafeCollection<StopOrder> StopOrders_List = new ThreadSafeCollection<StopOrder>();
        /// <summary>
        /// One position per account, client (empty on FORTS), class, security and firm.
        /// Find-or-create on it happens under lock (Position_List) in both UpdatePosition and
        /// getPosition, so the two cannot add the same position twice.
        /// </summary>
        private static ThreadSafeCollection<PositionInfo> Position_List = new ThreadSafeCollection<PositionInfo>();
        /// <summary>
        /// Registered emulated accounts. getPosition returns a blank, unsaved position for any
        /// account not listed here, which also makes AddTrade and the limit updates see a position
        /// of 0.
        /// </summary>
        private static ThreadSafeCollection<TradeAccountInfo> TradeAccounts = new ThreadSafeCollection<TradeAccountInfo>();
        /// <summary>
        /// Depo limits for non-FORTS instruments, rebuilt whole by UpdateDepoLimits on each order,
        /// stop-order or trade change and matched by firm, account, client and security.
        /// </summary>
        private static ThreadSafeCollection<DepoLimit> DL_List = new ThreadSafeCollection<DepoLimit>();
        /// <summary>
        /// Futures holdings for FORTS instruments, rebuilt whole by UpdateFuturesClientHolding
        /// after each trade and matched by firm, account and security.
        /// </summary>
        private static ThreadSafeCollection<FuturesClientHolding> FCH_List = new ThreadSafeCollection<FuturesClientHolding>();
        /// <summary>
        /// Last financial result per account, client, class and security, stored when a settings
        /// item is switched off; ClearSecData leaves this list alone, so getLastTradeResult still
        /// finds the result afterwards.
        /// </summary>
        private static ThreadSafeCollection<TradeResult> Results_List = new ThreadSafeCollection<TradeResult>();

        /// <summary>
        /// Начальное значение для номеров транзакций: текущее время в формате ЧЧммсс,
        /// дополненное тремя нулями.
        /// </summary>
        private static int lastId = int.Parse(DateTime.Now.ToString("HHmmss") + "000");

        /// <summary>
        /// Получает уникальный номер транзакции.
        /// </summary>
        private static int transId { get { return Interlocked.Increment(ref lastId); } }

        #endregion
        #region private
        /// <summary>
        /// Событие. Регистрация изменения заявки.
        /// </summary>
        public static event Order_Handler OnOrder;
        /// <summary>
        /// Событие. Регистрация изменения стоп-заявки.
        /// </summary>
        public static event StopOrder_Handler OnStopOrder;
        /// <summary>
        /// Событие. Сделка прошла.
        /// </summary>
        public static event Trade_Handler OnTrade;
        /// <summary>
        /// Событие. Изменение позиции по инструменту.
        /// </summary>
        public static event Position_Handler OnPositionChanged;
        /// <summary>
        /// Событие. Регистрация ответа на транзакцию.
        /// </summary>
        public static event TransReply_Handler OnTransReply;
        /// <summary>
        /// Событие. Изменения по счету.
        /// </summary>
        public static event DepoLimit_Handler OnDepoLimit;
        /// <summary>
        /// Событие. Изменения в срочном рынке.
        /// </summary>
        public static event FuturesClientHolding_Handler OnFuturesClientHolding;

        /// <summary>
        /// Признак активности рабочего потока обработки уведомлений.
        /// </summary>
        private static bool IsWorkerActive;
        /// <summary>
        /// Рабочий процесс по уведомлениям заявок и сделок.
        /// </summary>
        static Worker CallbackWorker = new Worker(TaskScheduler.Default);
        /// <summary>
        /// Очередь вызова уведомлений.
        /// </summary>
        static readonly ConcurrentQueue<EmulatorQueueItem> _callbackQueue = new ConcurrentQueue<EmulatorQueueItem>();
        /// <summary>
        /// Синхронизатор событий вызова уведомлений.
        /// </summary>
        static readonly AutoResetEvent _callbackSignal = new AutoResetEvent(false);
        /// <summary>
        /// Предельная длина очереди вызова уведомлений. Очередь урезается при превышении предельной длины.
        /// </summary>
        const int maxQueueLength = 10000;
        /// <summary>
        /// Пиковое значение достигнутой длины очереди сообщений.
        /// </summary>
        static int peakQueueLength = 0;
        /// <summary>
        /// Синхронизация работы рабочего потока.
        /// </summary>
        static readonly object lockObject = new object();

        /// <summary>
        /// Очередь событий коллбеков эмулятора
        /// </summary>
        public struct EmulatorQueueItem
        {
            /// <summary>
            /// Selects which event ProcessCallbackMessage raises for this message.
            /// </summary>
            public EmulatorCallbackName Callback { get; }
            /// <summary>
            /// Positional arguments laid out by the enqueuing *Call method: OnOrder and OnStopOrder
            /// carry the order and the is_new flag, the other callbacks carry one object, and
            /// OnTimer carries null, which is never read.
            /// </summary>
            public object[] Params { get; }
            public EmulatorQueueItem(EmulatorCallbackName Callback, object[] Params)
            {
                this.Callback = Callback;
                this.Params = Params;
            }
        }

        /// <summary>
        /// Тип вызова зарегистрированых CallBack методов
        /// </summary>
        public enum EmulatorCallbackName
        {
            /// <summary>
            /// таймер, подошло время проверки стоп заявок
            /// </summary>
            OnTimer,
            /// <summary>
            /// безусловное изменение заявки
            /// </summary>
            OnOrder,
            /// <summary>
            /// безусловное изменение стоп заявки
            /// </summary>
            OnStopOrder,
            /// <summary>
            /// позиция изменилась
            /// </summary>
            OnPositionChanged,
            /// <summary>
            /// безусловное изменение сделки
            /// </summary>
            OnTrade,
            /// <summary>
            /// безусловное изменение в срочном рынке
            /// </summary>
            OnFuturesClientHolding,
            /// <summary>
            /// безусловное изменение обобщенного позиций по счету
            /// </summary>
            OnDepoLimit,
            /// <summary>
            /// Params[0] holds the ITransactionReply handed over by addTransaction through
            /// OnTransReplyCall.
            /// </summary>
            OnTransReply,
            /// <summary>
            /// обновление котировок
            /// </summary>
            OnQuote
        }
        /// <summary>
        /// Queues the live order rather than a copy; ProcessCallbackMessage clones it only when the
        /// worker reaches the message, so subscribers see the order as it stands at dispatch time,
        /// which can already include later state changes.
        /// </summary>
        private static void OnOrderCall(Order order, bool is_new)
        {
            AddMessage(new EmulatorQueueItem(EmulatorCallbackName.OnOrder,
                new object[] { order, is_new }));
            // On MICEX and SPBXM class codes the depo limit is rebuilt right after, because active
            // order quantities and values feed its LockedBuy and LockedSell figures; FORTS
            // holdings are rebuilt only from trades.
            var exchange = ConnectorHelper.GetExchange(order.ClassCode);
            if (exchange == ExchangeType.MICEX || exchange == ExchangeType.SPBXM)
            {
                UpdateDepoLimits(order.ClientCode, order.Account, order.ClassCode, order.SecCode);
            }
        }

        /// <summary>
        /// Событие. Регистрация изменения стоп-заявки.
        /// </summary>
        private static void OnStopOrderCall(StopOrder stop_order, bool is_new = false)
        {
            // Same pattern as OnOrderCall: the stop order is cloned at dispatch, and on MICEX and
            // SPBXM the depo limit is rebuilt, where UpdateDepoLimits counts active stop orders
            // other than WithLinkedLimitOrder ones.
            AddMessage(new EmulatorQueueItem(EmulatorCallbackName.OnStopOrder, new object[] { stop_order, is_new }));
            var exchange = ConnectorHelper.GetExchange(stop_order.ClassCode);
            if (exchange == ExchangeType.MICEX || exchange == ExchangeType.SPBXM)
            {
                UpdateDepoLimits(stop_order.ClientCode, stop_order.Account, stop_order.ClassCode, stop_order.SecCode);
            }    
        }
        /// <summary>
        /// The trade notification is queued before UpdatePosition queues the position and limit
        /// notifications, so subscribers receive OnTrade ahead of the OnPositionChanged it causes.
        /// </summary>
        private static void OnTradeCall(ITrade trade)
        {
            AddMessage(new EmulatorQueueItem(EmulatorCallbackName.OnTrade, new object[] { trade }));
            UpdatePosition(trade);
        }
        /// <summary>
        /// The position is cloned at dispatch, which gives subscribers a copy with its own trade
        /// list.
        /// </summary>
        private static void OnPositionChangedCall(PositionInfo pos)
        {
            AddMessage(new EmulatorQueueItem(EmulatorCallbackName.OnPositionChanged, new object[] { pos }));
        }
        /// <summary>
        /// Reached only through addTransaction, after the reply is stored, so a subscriber that
        /// calls getTransaction from the event finds it.
        /// </summary>
        private static void OnTransReplyCall(ITransactionReply trans_info)
        {
            AddMessage(new EmulatorQueueItem(EmulatorCallbackName.OnTransReply, new object[] { trans_info }));
        }

        /// <summary>
        /// DepoLimit and FuturesClientHolding objects go to subscribers uncloned; both types have
        /// only get-only properties, so subscribers cannot change the stored record.
        /// </summary>
        private static void OnDepoLimitCall(DepoLimit depolimit)
        {
            AddMessage(new EmulatorQueueItem(EmulatorCallbackName.OnDepoLimit, new object[] { depolimit }));
        }
        /// <summary>
        /// Queued after FCH_List has been updated, so a lookup from the event returns this holding.
        /// </summary>
        private static void OnFuturesClientHoldingCall(FuturesClientHolding fch)
        {
            AddMessage(new EmulatorQueueItem(EmulatorCallbackName.OnFuturesClientHolding, new object[] { fch }));
        }
        #endregion
        #endregion

        #region Инициализация
        /// <summary>
        /// Конструктор
        /// </summary>
        static TradeEmulator()
        {
            // Runs once, on the first access to any TradeEmulator member, so the timer starts and
            // the settings handlers see events only from that point on; the first tick comes 500
            // ms later.
            timer = new System.Threading.Timer(OnTimedEvent, null, 500, 500);
            Settings_item.StatusChanged += Settings_item_StatusChanged;
            Settings_item.TradeModeChanged += Settings_item_TradeModeChanged;
            SettingsHelper.OnLoadSettings += SettingsHelper_OnLoadSettings;
            Modules.SettingsManager.SettingsSaved += SettingsManager_SettingsSaved;
            // Failures the worker reports are routed to the log.
            CallbackWorker.Error += CallbackWorker_Error;
        }

        /// <summary>
        /// Also called by ProcessCallback for an exception raised while handling one message, so
        /// both kinds end up in the log with their message text.
        /// </summary>
        private static void CallbackWorker_Error(Exception e)
        {
            LogHelper.ErrorException(e.Message, e);
        }
        #endregion

        #region Внутренние функции
        /// <summary>
        /// Runs on a timer thread every 500 ms. Under lockObject at most one tick can see
        /// IsWorkerActive false and start ProcessCallback, and the flag is set before DoWork so a
        /// concurrent tick cannot start a second worker.
        /// </summary>
        private static void OnTimedEvent(Object state)
        {
            lock (lockObject)
            {
                if (!IsWorkerActive && ConnectorHelper.Connector.IsTerminalConnected)
                {
                    IsWorkerActive = true;
                    CallbackWorker.DoWork(ProcessCallback);
                }
            }
            // At most one OnTimer message waits in the queue, so when the worker falls behind,
            // ticks are skipped instead of piling up matching passes. AddMessage discards it while
            // no worker runs, so nothing is matched before the connection is up.
            if (!_callbackQueue.Any(a => a.Callback == EmulatorCallbackName.OnTimer))
            {
                AddMessage(new EmulatorQueueItem(EmulatorCallbackName.OnTimer, null));
            }
        }
        /// <summary>
        /// Runs on the worker until the connector reports the terminal disconnected. WaitOne blocks
        /// until AddMessage sets the auto-reset signal; the inner loop then drains everything
        /// queued, including messages added while it was busy. Since OnTimedEvent keeps queuing
        /// OnTimer, the signal is set every tick and the connection check repeats even when nothing
        /// trades.
        /// </summary>
        private static void ProcessCallback()
        {
            while (ConnectorHelper.Connector.IsTerminalConnected)
            {
                _callbackSignal.WaitOne();

                while (_callbackQueue.Count > 0)
                {
                    EmulatorQueueItem nextMessage;

                    // AddMessage's overflow trimming also dequeues, so the queue can be empty by
                    // the time TryDequeue runs even though Count was positive; the check skips
                    // that case.
                    if (_callbackQueue.TryDequeue(out nextMessage))
                    {
                        // A subscriber or order check that throws loses its own message only; the
                        // worker goes on with the rest.
                        try { ProcessCallbackMessage(nextMessage); }
                        catch (Exception e) { CallbackWorker_Error(e); }
                    }
                }
            }
            // Cleared once the connection is gone; from then AddMessage discards every message,
            // and the next OnTimedEvent that sees a connection starts a fresh worker.
            IsWorkerActive = false;
        }
        /// <summary>
        /// Обработка событий коллбеков
        /// </summary>
        private static void ProcessCallbackMessage(EmulatorQueueItem Message)
        {
            // Runs on the worker thread, so order matching and event delivery never overlap, and a
            // subscriber that blocks delays every later notification and the next matching pass. A
            // null or wrongly typed parameter makes the cast, unboxing or Clone throw, which
            // ProcessCallback logs before moving on.
            switch (Message.Callback)
            {
                case EmulatorCallbackName.OnTimer:
                    // Matching runs here on the worker thread, not on the timer thread.
                    OnTimer();
                    break;
                case EmulatorCallbackName.OnTransReply:
                    OnTransReply?.Invoke(Message.Params[0] as ITransactionReply);
                    break;
                case EmulatorCallbackName.OnOrder:
                    // Params[1] must be a boxed bool, as OnOrderCall and OnStopOrderCall store it.
                    OnOrder?.Invoke((Order)(Message.Params[0] as Order).Clone(), (bool)Message.Params[1]);
                    break;
                case EmulatorCallbackName.OnStopOrder:
                    OnStopOrder?.Invoke((StopOrder)(Message.Params[0] as StopOrder).Clone(), (bool)Message.Params[1]);
                    break;
                case EmulatorCallbackName.OnTrade:
                    // Trades go out uncloned; Trade has only get-only properties.
                    OnTrade?.Invoke(Message.Params[0] as ITrade);
                    break;
                case EmulatorCallbackName.OnPositionChanged:
                    OnPositionChanged?.Invoke((PositionInfo)(Message.Params[0] as PositionInfo).Clone());
                    break;
                case EmulatorCallbackName.OnFuturesClientHolding:
                    OnFuturesClientHolding?.Invoke(Message.Params[0] as FuturesClientHolding);
                    break;
                case EmulatorCallbackName.OnDepoLimit:
                    OnDepoLimit?.Invoke(Message.Params[0] as DepoLimit);
                    break;
            }
        }
        /// <summary>
        /// Добавить сообщение в очередь вызова уведомлений.
        /// </summary>
        /// <param name="message"></param>
        private static void AddMessage(EmulatorQueueItem message)
        {
            // Messages are kept only while the worker runs; anything raised before the first
            // OnTimedEvent starts it, or after the connection drops, is discarded without notice.
            if (IsWorkerActive)
            {
                var queueCount = _callbackQueue.Count + 1;

                if (peakQueueLength < queueCount) Interlocked.Add(ref peakQueueLength, queueCount);

                // With 10000 or more messages queued, a warning is logged and the oldest ones are
                // dropped until fewer than 10000 remain; at exactly 10000 one is dropped before
                // the new message goes in. Dropped messages may be order or trade events, so
                // subscribers can miss state changes then.
                if (_callbackQueue.Count >= maxQueueLength)
                {
                    LogHelper.Add(EventType.System, $"Внимание! Критическое переполнение очереди событий эмулятора ({ maxQueueLength }).", LogIcon.Warning);
                    // Serialises trimming between producers so two of them do not each remove
                    // messages for the same overflow; Enqueue itself runs outside this lock.
                    lock (_callbackQueue)
                    {
                        while (_callbackQueue.Count >= maxQueueLength)
                        {
                            EmulatorQueueItem omMessage;
                            _callbackQueue.TryDequeue(out omMessage);
                        }
                    }
                }

                // Set on an already signalled AutoResetEvent has no further effect, so a burst of
                // messages wakes the worker once and it drains them together.
                _callbackQueue.Enqueue(message);
                _callbackSignal.Set();
            }
        }

        /// <summary>
        /// Обработка событий загрузки настроек
        /// </summary>
        private static void SettingsHelper_OnLoadSettings(object sender, EventArgs e)
        {
            // Registers a trade account and a commission entry for every enabled settings item in
            // emulator mode; the AddOrUpdate predicates match on account so a reload targets the
            // existing entries. Items that are disabled are not removed here.
            foreach (Settings_item S in SettingsHelper.GetSettingsList().Where(a => a.Enabled && a.Mode == TradeMode.Emulator))
            {
                TradeAccounts.AddOrUpdate(new TradeAccountInfo(S.Account), a => a.TrdAccId == S.Account);
                Commissions_List.AddOrUpdate(new CommissionsInfo(S), a => a.Account == S.Account);
            }
        }
        /// <summary>
        /// Обработка событий изменения статуса элемента настроек
        /// </summary>
        private static void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            // sender is expected to be an ISettingsExtended. For emulator-mode items, leaving
            // Disabled registers the account and commissions and entering Disabled records the
            // item's result; a change between two other statuses does nothing.
            ISettingsExtended S = sender as ISettingsExtended;

            if (S.Mode == TradeMode.Emulator)
            {
                // Switching the item on moves its status out of Disabled (no code sets Opened)
                if (e.OldStatus == SecurityStatus.Disabled)
                {
                    TradeAccounts.AddOrUpdate(new TradeAccountInfo(S.Account), a => a.TrdAccId == S.Account);
                    Commissions_List.AddOrUpdate(new CommissionsInfo(S), a => a.Account == S.Account);
                }
                else if (e.NewStatus == SecurityStatus.Disabled)
                {
                    // The result is taken and stored before ClearSecData runs; Results_List keeps
                    // one entry per account, client, class and security, replaced on each disable.
                    decimal result = TradeHelper.GetSecurityFinancialResults(S);

                    TradeResult tr = new TradeResult(S.Account, S.ClientCode, S.ClassCode, S.SecCode, result);
                    Results_List.AddOrUpdate(tr, t => t.Account == tr.Account && t.ClientCode == tr.ClientCode && t.ClassCode == tr.ClassCode && t.SecCode == tr.SecCode);
                    // Unless the item asks to keep emulator state, its orders, stop orders,
                    // trades, positions and limits are wiped, so the next enable starts from a
                    // flat position.
                    if (!S.SaveEmulatorState)
                    {
                        ClearSecData(S.id);
                    }
                }    
            }
        }

        /// <summary>
        /// Обработка событий изменения режима торговли элемента настроек
        /// </summary>
        private static void Settings_item_TradeModeChanged(object sender, TradeModeChangedEventArgs e)
        {
            // Leaving emulator mode wipes the item's emulated data whatever SaveEmulatorState
            // says; entering it registers nothing here, which is left to the status and load
            // handlers.
            ISettingsExtended S = sender as ISettingsExtended;

            if (e.Mode != TradeMode.Emulator)
            {
                ClearSecData(S.id);
            }
        }

        /// <summary>
        /// Обработка событий сохранения настроек
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void SettingsManager_SettingsSaved(object sender, Modules.SettingsSavedEventArgs e)
        {
            // Only the commission entry is refreshed on save, so changed rates apply to trades
            // booked afterwards; the trade-account list is not touched. The account string is
            // built the same way CommissionsInfo builds its Account, so the predicate matches the
            // entry being replaced.
            if (e.Settings.Mode == TradeMode.Emulator)
            {
                string Account = $"{ EMUACC_PREFIX }_{ e.Settings.id }";
                Commissions_List.AddOrUpdate(new CommissionsInfo(e.Settings), a => a.Account == Account);
            }
        }
        /// <summary>
        /// Очистка данных по закрытыму элементу настроек
        /// </summary>
        /// <param name="id"></param>
        private static void ClearSecData(int id)
        {
            // Removes every record whose account equals EMUACC_PREFIX_<id>; Results_List is kept.
            // Each loop copies the matches with ToArray before removing, so the collection is not
            // changed while the query still enumerates it. SingleOrDefault on commissions and
            // accounts expects at most one entry per account.
            string Account = $"{ EMUACC_PREFIX }_{ id }";

            var x1 = Commissions_List.SingleOrDefault(a => a.Account == Account);
            if (x1 != null)
            {
                Commissions_List.Remove(x1);
            }

            var x2 = TradeAccounts.SingleOrDefault(a => a.TrdAccId == Account);
            if (x2 != null)
            {
                TradeAccounts.Remove(x2);
            }

            foreach (var a in Transactions.Where(a => a.Account == Account).ToArray())
            {
                Transactions.Remove(a);
            }
            foreach (var a in Orders_List.Where(a => a.Account == Account).ToArray())
            {
                Orders_List.Remove(a);
            }
            foreach (var a in Trades_List.Where(a => a.Account == Account).ToArray())
            {
                Trades_List.Remove(a);

            }
            foreach (var a in StopOrders_List.Where(a => a.Account == Account).ToArray())
            {
                StopOrders_List.Remove(a);

            }
            foreach (var a in Position_List.Where(a => a.Account == Account).ToArray())
            {
                Position_List.Remove(a);
            }

            // Futures holdings and depo limits hold the account in TrdAccountId rather than
            // Account.
            foreach (var a in FCH_List.Where(a => a.TrdAccountId == Account).ToArray())
            {
                FCH_List.Remove(a);
            }

            foreach (var a in DL_List.Where(a => a.TrdAccountId == Account).ToArray())
            {
                DL_List.Remove(a);
            }
        }

        /// <summary>
        /// Checked again because the OnTimer message may have waited in the queue while the
        /// connection dropped.
        /// </summary>
        private static void OnTimer()
        {
            if (ConnectorHelper.Connector.IsTerminalConnected)
            {
                UpdateOrders();
            }
        }
        /// <summary>
        /// One matching pass. orders and stop_orders are deferred LINQ queries, evaluated afresh by
        /// the secs query and by each foreach, so the stop-order loop sees states set by the order
        /// loop, and limit orders sent by triggered stops are first matched on the next tick.
        /// </summary>
        private static void UpdateOrders()
        {
            IEnumerable<Order> orders = Orders_List.Where(a => a.State == OrderState.Active);
            IEnumerable<StopOrder> stop_orders = StopOrders_List.Where(a => a.State == OrderState.Active);
            // Value tuples compare by content, so Distinct yields each class and security once and
            // its prices are read once per pass.
            IEnumerable<(string ClassCode, string SecCode)> secs = orders.Select(a => (a.ClassCode, a.SecCode)).Concat(stop_orders.Select(a => (a.ClassCode, a.SecCode))).Distinct();
            List<PriceInfo> prices = new List<PriceInfo>();
            foreach(var a in secs)
            {
                // Instruments without an active session get no PriceInfo, so their orders and stop
                // orders are skipped this pass, expiry check included.
                if (IsSessionActive(a.ClassCode, a.SecCode))
                {
                    decimal LastPrice = ConnectorHelper.Connector.getParam<decimal>(a.ClassCode, a.SecCode, SecurityParams.Last);
                    decimal Bid = ConnectorHelper.Connector.getParam<decimal>(a.ClassCode, a.SecCode, SecurityParams.Bid);
                    decimal Offer = ConnectorHelper.Connector.getParam<decimal>(a.ClassCode, a.SecCode, SecurityParams.Offer);

                    // All three prices must be positive; otherwise the instrument is logged and
                    // skipped like an inactive one.
                    if (LastPrice > 0 && Bid > 0 && Offer > 0)
                    {
                        prices.Add(new PriceInfo(a.ClassCode, a.SecCode, LastPrice, Bid, Offer));
                    }
                    else
                    {
                        LogHelper.Add(EventType.Emulator, $"Не удается получить информацию по ценам для {a.ClassCode}/{a.SecCode}", LogIcon.Warning);
                    }
                }
            }

            foreach (Order O in orders)
            {
                // With no prices for the instrument, SingleOrDefault over structs returns a
                // PriceInfo whose LastPrice is 0, which the next check treats as a skip.
                PriceInfo price = prices.SingleOrDefault(a => a.ClassCode == O.ClassCode && a.SecCode == O.SecCode);
                if (price.LastPrice == 0)
                {
                    continue;
                }
                // A buy fills in full once the last price is at or below its limit. On its first
                // pass (IsLimitOrder false) it fills at the offer if the offer is no worse than
                // the limit, else at the limit: buying at 100 with last 99 and offer 99.5 fills at
                // 99.5, with offer 101 at 100. Later passes fill at the limit price.
                if (O.Operation == Operation.Buy)
                {
                    if (price.LastPrice <= O.Price)
                    {
                        decimal new_price = (price.Offer <= O.Price) && !O.IsLimitOrder ? price.Offer : O.Price;
                        // The order becomes Complete with zero balance even if AddTrade logs and
                        // returns without booking a trade. AddTrade runs before OnOrderCall, so
                        // the trade and position notifications are queued ahead of the order's.
                        O.State = OrderState.Complete;
                        O.Balance = 0;

                        AddTrade(O, new_price);

                        OnOrderCall(O, false);

                        // An IsLinkedOrder order was placed by NewStopOrder for a
                        // WithLinkedLimitOrder stop, which keeps its number in CoOrderNum; once
                        // the limit fills, that stop is completed and flagged as ended by the
                        // linked order's execution.
                        if (O.IsLinkedOrder)
                        {
                            StopOrder stoporder = StopOrders_List.SingleOrDefault(a => a.CoOrderNum == O.OrderNum && a.State == OrderState.Active);
                            if (stoporder != null)
                            {
                                stoporder.State = OrderState.Complete;
                                stoporder.CanceledBecauseLinkedOrderIsExecuted = true;
                                OnStopOrderCall(stoporder, false);
                            }
                        }
                    }
                }
                else
                {
                    // Sell mirror: fills when last is at or above the limit, at the bid on the
                    // first pass if the bid is no worse. Selling at 100 with last 101 and bid
                    // 100.5 fills at 100.5; with bid 99.8 it fills at 100.
                    if (price.LastPrice >= O.Price)
                    {
                        decimal new_price = (price.Bid >= O.Price) && !O.IsLimitOrder ? price.Bid : O.Price;
                        O.State = OrderState.Complete;
                        O.Balance = 0;

                        AddTrade(O, new_price);

                        OnOrderCall(O, false);

                        if (O.IsLinkedOrder)
                        {
                            StopOrder stoporder = StopOrders_List.SingleOrDefault(a => a.CoOrderNum == O.OrderNum && a.State == OrderState.Active);
                            if (stoporder != null)
                            {
                                stoporder.State = OrderState.Complete;
                                stoporder.CanceledBecauseLinkedOrderIsExecuted = true;
                                OnStopOrderCall(stoporder, false);
                            }
                        }
                    }
                }
                // An order still active after its first pass becomes a plain limit order, so any
                // later fill is at its own price rather than at the current bid or offer.
                if (O.State == OrderState.Active && !O.IsLimitOrder)
                {
                    O.IsLimitOrder = true;
                }
            }

            foreach (StopOrder O in stop_orders)
            {
                PriceInfo price = prices.SingleOrDefault(a => a.ClassCode == O.ClassCode && a.SecCode == O.SecCode);
                if (price.LastPrice == 0)
                {
                    continue;
                }

                // A stop whose Expiry is earlier than the server time is killed together with its
                // linked limit order, if it has one; with expiry_today, Expiry is midnight at the
                // start of the next day.
                if (O.Expiry < ConnectorHelper.Connector.ServerDateTime)
                {
                    O.State = OrderState.Killed;
                    OnStopOrderCall(O, false);
                    KillLinkedOrderIfExists(O);
                    continue;
                }

                // Used to round the triggered order's price to the step below.
                ISecurityInfo sInfo = ConnectorHelper.Connector.getSecurityInfo(O.ClassCode, O.SecCode);
                // While trailing is on, the extremes of the last price are tracked: MinTakePrice
                // drives the buy trigger and MaxTakePrice the sell trigger below.
                if (O.MinMaxCalculation)
                {
                    if (price.LastPrice > O.MaxTakePrice)
                    {
                        O.MaxTakePrice = price.LastPrice;
                    }
                    if (price.LastPrice < O.MinTakePrice)
                    {
                        O.MinTakePrice = price.LastPrice;
                    }
                }

                // A buy take-profit waits for the price to fall to TakePrice. With no offset it
                // triggers at once; with an offset it first starts trailing and triggers once the
                // price rebounds from its low by the offset. If no take branch fires, the stop
                // price is checked against a rise. WithLinkedLimitOrder stops skip the take
                // branches, since their take price is the linked limit itself.
                if (O.Operation == Operation.Buy)
                {
                    if (O.StopOrderType != StopOrderType.WithLinkedLimitOrder
                        && O.TakePrice != 0 && O.Offset == 0 && price.LastPrice <= O.TakePrice)
                    //если тейк без отступа достиг, то сразу создаем 
                    {
                        // The stop is completed before the order is sent, so it stays Complete
                        // with LinkedOrder 0 if SendOrder rejects the order. Example with
                        // TakePrice 250 and step 0.01: 250 × 1.005 = 251.25, already on the step,
                        // so the buy limit goes at 251.25.
                        O.State = OrderState.Complete;
                        // в риск создаем лимитку с запасом вверх 0.5%
                        decimal newprice = Math.Floor(O.TakePrice * 1.005m / sInfo.StepPrice) * sInfo.StepPrice;

                        // Passing the stop's TransId makes SendOrder skip recording a transaction
                        // reply, and the resulting order shares the stop's transaction id.
                        var neworder = SendOrder(O.Account, O.ClientCode, O.ClassCode, O.SecCode, O.Operation, newprice, O.Quantity, TransOwner.Strategy, string.Empty, O.TransId);
                        if (neworder != null)
                        {
                            O.LinkedOrder = neworder.OrderNum;
                        }
                        OnStopOrderCall(O, false);
                    }
                    else if (O.StopOrderType != StopOrderType.WithLinkedLimitOrder
                        && O.TakePrice != 0 && !O.MinMaxCalculation && price.LastPrice <= O.TakePrice)
                    {
                        //таким образом устанавливаем признак что нужно расчитывать мин/макс
                        O.MinMaxCalculation = true;
                        // Both extremes start at the price that reached TakePrice; the trailing
                        // trigger can fire from a later pass on.
                        O.MaxTakePrice = price.LastPrice;
                        O.MinTakePrice = price.LastPrice;
                        OnStopOrderCall(O, false);
                    }
                    else
                    {
                        // Buy trailing trigger: the rebound from the lowest last price must reach
                        // the offset rounded to the step, a percent offset being taken of that
                        // low. Example: low 200, offset 1% gives 2.00; last 202.50 rebounds 2.50
                        // and triggers. A 0.1% spread of 202.50 is 0.2025, rounded with step 0.01
                        // to 0.20, so the buy limit goes at 202.70.
                        if (O.MinMaxCalculation && RoundToStepPrice(sInfo, O.OffsetIsPercent ? O.MinTakePrice / 100 * O.Offset : O.Offset) <= price.LastPrice - O.MinTakePrice)
                        {
                            O.State = OrderState.Complete;
                            decimal spr = RoundToStepPrice(sInfo, O.SpreadIsPercent ? price.LastPrice / 100 * O.Spread : O.Spread);
                            decimal newprice = price.LastPrice + spr;

                            var neworder = SendOrder(O.Account, O.ClientCode, O.ClassCode, O.SecCode, O.Operation, newprice, O.Quantity, TransOwner.Strategy, string.Empty, O.TransId);
                            if (neworder != null)
                            {
                                O.LinkedOrder = neworder.OrderNum;
                            }
                            O.MinMaxCalculation = false;

                            OnStopOrderCall(O, false);
                            // continue skips the stop-price check for a stop that just triggered
                            // by trailing.
                            continue;
                        }

                        // A buy stop triggers when the last price rises to StopPrice and sends a
                        // limit at the stop's own Price; for a WithLinkedLimitOrder stop the
                        // linked limit is killed first. A StopPrice of 0 turns this check off.
                        if (O.StopPrice != 0 && price.LastPrice >= O.StopPrice)
                        {
                            O.State = OrderState.Complete;

                            if (O.StopOrderType == StopOrderType.WithLinkedLimitOrder)
                            {
                                KillLinkedOrderIfExists(O);
                            }

                            //если повторная заявка выставляется, отравляем сохраненное значение цены 
                            //ее размещения, чтоб при срабатывании она фиксировалась
                            var neworder = SendOrder(O.Account, O.ClientCode, O.ClassCode, O.SecCode, O.Operation, O.Price, O.Quantity, TransOwner.Strategy, string.Empty, O.TransId);
                            if (neworder != null)
                            {
                                O.LinkedOrder = neworder.OrderNum;
                            }

                            OnStopOrderCall(O, false);
                        }
                    }
                }
                else
                {
                    // Sell take-profit mirrors the buy case: it waits for the price to rise to
                    // TakePrice, trails from the high, and its stop triggers on a fall to
                    // StopPrice.
                    if (O.StopOrderType != StopOrderType.WithLinkedLimitOrder
                        && O.TakePrice != 0 && O.Offset == 0 && price.LastPrice >= O.TakePrice)
                    //если тейк без отступа достиг, то сразу создаем 
                    {
                        // Example with TakePrice 300 and step 0.1: 300 × 0.995 = 298.5, already on
                        // the step, so the sell limit goes at 298.5; a product off the step is
                        // floored to the step below.
                        O.State = OrderState.Complete;
                        //в риск создаем лимитку с запасом вниз 0.5%
                        decimal newprice = Math.Floor(O.TakePrice * 0.995m / sInfo.StepPrice) * sInfo.StepPrice;

                        var neworder = SendOrder(O.Account, O.ClientCode, O.ClassCode, O.SecCode, O.Operation, newprice, O.Quantity, TransOwner.Strategy, string.Empty, O.TransId);
                        if (neworder != null)
                        {
                            O.LinkedOrder = neworder.OrderNum;
                        }

                        OnStopOrderCall(O, false);
                    }
                    else if (O.StopOrderType != StopOrderType.WithLinkedLimitOrder
                        && O.TakePrice != 0 && !O.MinMaxCalculation && price.LastPrice >= O.TakePrice)
                    {
                        //признак расчета мин-макс
                        O.MinMaxCalculation = true;
                        O.MaxTakePrice = price.LastPrice;
                        O.MinTakePrice = price.LastPrice;
                        OnStopOrderCall(O, false);
                    }
                    else
                    {
                        // Sell trailing trigger: the drop from the highest last price must reach
                        // the offset, a percent offset being taken of that high. Example: high
                        // 150, offset 2 price units, last 147.5; the drop of 2.5 triggers, and
                        // with a spread of 0.3 the sell limit goes at 147.2.
                        if (O.MinMaxCalculation && RoundToStepPrice(sInfo, O.OffsetIsPercent ? O.MaxTakePrice / 100 * O.Offset : O.Offset) <= O.MaxTakePrice - price.LastPrice)
                        {
                            O.State = OrderState.Complete;
                            decimal spr = RoundToStepPrice(sInfo, O.SpreadIsPercent ? price.LastPrice / 100 * O.Spread : O.Spread);
                            decimal newprice = price.LastPrice - spr;

                            var neworder = SendOrder(O.Account, O.ClientCode, O.ClassCode, O.SecCode, O.Operation, newprice, O.Quantity, TransOwner.Strategy, string.Empty, O.TransId);
                            if (neworder != null)
                            {
                                O.LinkedOrder = neworder.OrderNum;
                            }
                            O.MinMaxCalculation = false;

                            OnStopOrderCall(O, false);
                            continue;
                        }

                        // A sell stop triggers when the last price falls to StopPrice, again
                        // sending a limit at the stop's own Price.
                        if (O.StopPrice != 0 && price.LastPrice <= O.StopPrice)
                        {
                            O.State = OrderState.Complete;

                            if (O.StopOrderType == StopOrderType.WithLinkedLimitOrder)
                            {
                                KillLinkedOrderIfExists(O);
                            }

                            //если повторная заявка выставляется, отравляем сохраненное значение цены 
                            //ее размещения, чтоб при срабатывании она фиксировалась
                            var neworder = SendOrder(O.Account, O.ClientCode, O.ClassCode, O.SecCode, O.Operation, O.Price, O.Quantity, TransOwner.Strategy, string.Empty, O.TransId);
                            if (neworder != null)
                            {
                                O.LinkedOrder = neworder.OrderNum;
                            }

                            OnStopOrderCall(O, false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// FORTS instruments read the SecSession parameter and others TradingStatus; only the value
        /// 1 counts as an active session. SendOrder, NewStopOrder and UpdateOrders all check it, so
        /// no order is placed or matched outside such a session.
        /// </summary>
        private static bool IsSessionActive(string class_code, string sec_code)
        {
            bool result = false;
            if (ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS)
            {
                int mask = ConnectorHelper.Connector.getParam<int>(class_code, sec_code, SecurityParams.SecSession);
                result = mask == 1;
            }
            else
            {
                int trade_day_code = ConnectorHelper.Connector.getParam<int>(class_code, sec_code, SecurityParams.TradingStatus);
                result = trade_day_code == 1;
            }
            return result;
        }
        /// <summary>
        /// Проверяет была ли создана вложенная заявка по отложенной (при исполнении стопа с вложенной заявкой)
        /// При необходимости убивает ее.
        /// </summary>
        /// <returns></returns>
        private static bool KillLinkedOrderIfExists(StopOrder O)
        {

            // Acts only on WithLinkedLimitOrder stops that recorded a linked limit, and kills that
            // order only while it is still active under the same account, class and security.
            // Unlike KillOrder it records no KILL_ORDER reply. Returns whether an order was
            // killed; the callers here ignore the result.
            if (O.StopOrderType == StopOrderType.WithLinkedLimitOrder && O.CoOrderNum != 0)
            {
                Order linkedorder = Orders_List.SingleOrDefault(a => a.OrderNum == O.CoOrderNum && a.Account == O.Account && a.ClassCode == O.ClassCode && a.SecCode == O.SecCode && a.State == OrderState.Active);
                if (linkedorder != null)
                {
                    linkedorder.State = OrderState.Killed;
                    OnOrderCall(linkedorder, false);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Stored before the reply event is queued, so a subscriber looking it up by id finds it. A
        /// reply's Status is set only in its constructor, so it keeps its initial value for good.
        /// </summary>
        private static void addTransaction(TransactionReply trans)
        {
            Transactions.Add(trans);
            OnTransReplyCall(trans);
        }

        /// <summary>
        /// Books the fill of a whole order at Price. The volume (trade value) depends on the market
        /// type, and a fill that takes the position through zero is split in two so closing and
        /// opening commissions apply to their own parts. Without security info, or with a zero
        /// step, step cost or lot size, it logs and books nothing.
        /// </summary>
        private static void AddTrade(Order O, decimal Price)
        {
            ISecurityInfo SInfo = ConnectorHelper.Connector.getSecurityInfo(O.ClassCode, O.SecCode);
            if (SInfo == null)
            {
                LogHelper.Add(EventType.Emulator, O.Account, O.ClientCode, O.ClassCode, O.SecCode, $"Имитация. Не удается получить информацию по бумаге {O.SecCode}/{O.ClassCode}", LogIcon.Warning);
                return;
            }
            decimal volume = 0;

            // FORTS volume is the price in steps times the step cost: price 100000, 2 contracts,
            // step 10 and step cost 6.5 give 100000 × 2 / 10 × 6.5 = 130000.
            if (ConnectorHelper.GetExchange(O.ClassCode) == ExchangeType.FORTS)
            {
                //считаем объем
                decimal StepPrice = ConnectorHelper.Connector.getParam<decimal>(O.ClassCode, O.SecCode, SecurityParams.StepPriceCurrent);
                if (SInfo.StepPrice == 0)
                {
                    LogHelper.Add(EventType.Emulator, O.Account, O.ClientCode, O.ClassCode, O.SecCode, "Имитация. Невозможно создать сделку, значение STEPPRICE = 0", LogIcon.Warning);
                    return;
                }
                if (StepPrice == 0)
                {
                    LogHelper.Add(EventType.Emulator, O.Account, O.ClientCode, O.ClassCode, O.SecCode, "Имитация. Невозможно создать сделку, значение STEPCOST = 0", LogIcon.Warning);
                    return;
                }

                volume = Price * O.Quantity / SInfo.StepPrice * StepPrice;
            }
            else
            {
                //считаем объем
                if (SInfo.LotSize == 0)
                {
                    LogHelper.Add(EventType.Emulator, O.Account, O.ClientCode, O.ClassCode, O.SecCode, $"Имитация. Невозможно создать сделку, значение LOTSIZE = 0", LogIcon.Warning);
                    return;
                }

                // Other markets use price × lot size × lots, e.g. 250.5 × 10 × 3 = 7515.
                volume = Price * SInfo.LotSize * O.Quantity;
            }
            //считаем позицию
            int old_pos = getPosition(O.ClientCode, O.Account, O.ClassCode, O.SecCode, 0).Quantity;
            int new_pos = old_pos;
            new_pos += O.Operation == Operation.Buy ? O.Quantity : (-1 * O.Quantity);


            // Reversal: from +3, selling 5 gives −2, booked as a closing trade of 3 (close rates,
            // 3/5 of the volume) and an opening trade of 2 (open rates, 2/5), both at the order's
            // price and number. Landing exactly on 0 is no reversal and takes the single-trade
            // branch as a close.
            if (new_pos < 0 && old_pos > 0 || new_pos > 0 && old_pos < 0)
            {
                int o_qty = Math.Abs(old_pos);
                decimal o_vol = volume / O.Quantity * o_qty;
                Trade o_tr = new Trade(O.OrderNum, O.TransID, Price, O.Operation, o_qty, o_vol, O.Account, O.ClientCode, O.ClassCode, O.SecCode, 0,
                    CalculateExchangeCommission(O.Account, o_qty, o_vol, true), 0, CalculateBrokerCommission(O.Account, o_qty, o_vol, true));
                Trades_List.Add(o_tr);
                OnTradeCall(o_tr);

                int n_qty = Math.Abs(new_pos); 
                decimal n_vol = volume / O.Quantity * n_qty;
                Trade n_tr = new Trade(O.OrderNum, O.TransID, Price, O.Operation, n_qty, n_vol, O.Account, O.ClientCode, O.ClassCode, O.SecCode, 0,
                    CalculateExchangeCommission(O.Account, n_qty, n_vol, false), 0, CalculateBrokerCommission(O.Account, n_qty, n_vol, false));
                Trades_List.Add(n_tr);
                OnTradeCall(n_tr);

            }
            else
            {
                // is_close marks a trade that reduces the position, so close rates apply; a trade
                // from flat or adding to one side uses the open rates.
                bool is_close = (O.Operation == Operation.Buy && old_pos < 0) || (O.Operation == Operation.Sell && old_pos > 0);
                Trade Trade = new Trade(O.OrderNum, O.TransID, Price, O.Operation, O.Quantity, volume, O.Account, O.ClientCode, O.ClassCode, O.SecCode, 0,
                    CalculateExchangeCommission(O.Account, O.Quantity, volume, is_close), 0, CalculateBrokerCommission(O.Account, O.Quantity, volume, is_close));
                Trades_List.Add(Trade);
                OnTradeCall(Trade);
            }

        }

        /// <summary>
        /// Find-or-create under the lock getPosition also takes, then apply the trade and queue the
        /// position event; on FORTS the match ignores the client code and a new position stores it
        /// empty. The trade's FirmId is derived from its account as TradeAccountInfo derives it, so
        /// getPosition finds the same record. FORTS trades then rebuild the futures holding, others
        /// the depo limit.
        /// </summary>
        private static void UpdatePosition(ITrade t)
        {
            var Exchange = ConnectorHelper.GetExchange(t.ClassCode);
            lock (Position_List)
            {
                PositionInfo pos = Position_List.SingleOrDefault(a => a.Account == t.Account && (Exchange == ExchangeType.FORTS || a.ClientCode == t.ClientCode) && a.ClassCode == t.ClassCode && a.SecCode == t.SecCode && a.FirmId == t.FirmId);
                if (pos == null)
                {
                    pos = new PositionInfo(t.Account, Exchange == ExchangeType.FORTS ? string.Empty : t.ClientCode, t.ClassCode, t.SecCode, t.FirmId, 0);
                    Position_List.Add(pos);
                }

                pos.OnTradeUpdate(t);

                OnPositionChangedCall(pos);
            }

            if (Exchange == ExchangeType.FORTS)
            {
                UpdateFuturesClientHolding(t.Account, t.ClassCode, t.SecCode);
            }
            else
            {
                UpdateDepoLimits(t.ClientCode, t.Account, t.ClassCode, t.SecCode);
            }
        }

        /// <summary>
        /// Rebuilds the whole depo limit of one account, client and security from the current
        /// position, active orders and active stop orders, leaving out WithLinkedLimitOrder stops,
        /// whose linked limit order is itself among the active orders. Example: buys of 2 at 100
        /// and 1 at 101 with lot size 10 give LockedBuy 3 and LockedBuyValue (200 + 101) × 10 =
        /// 3010. Opening balance and limits are 0; the current balance is the position.
        /// </summary>
        private static void UpdateDepoLimits(string client_code, string account, string class_code, string sec_code)
        {
            ISecurityInfo SInfo = ConnectorHelper.Connector.getSecurityInfo(class_code, sec_code);
            if (SInfo == null)
            {
                LogHelper.Add(EventType.Emulator, account, client_code, class_code, sec_code, $"Имитация. Не удается получить информацию по инструменту {class_code}/{sec_code}", LogIcon.Warning);
                return;
            }

            IPositionInfo pos = getPosition(client_code, account, class_code, sec_code, 0);
            IOrder[] orders = getActiveOrders(client_code, account, class_code, sec_code);
            IStopOrder[] stoporders = getActiveStopOrders(client_code, account, class_code, sec_code).Where(o => o.StopOrderType != StopOrderType.WithLinkedLimitOrder).ToArray();

            int pos_cur = pos.Quantity;
            int pos_open = 0;
            int sell = orders.Where(o => o.Operation == Operation.Sell).Select(o => o.Quantity).DefaultIfEmpty(0).Sum() + stoporders.Where(o => o.Operation == Operation.Sell).Select(o => o.Quantity).DefaultIfEmpty(0).Sum();
            int buy = orders.Where(o => o.Operation == Operation.Buy).Select(o => o.Quantity).DefaultIfEmpty(0).Sum() + stoporders.Where(o => o.Operation == Operation.Buy).Select(o => o.Quantity).DefaultIfEmpty(0).Sum();

            decimal money_sell_open = (orders.Where(o => o.Operation == Operation.Sell).Select(o => o.Quantity * o.Price).DefaultIfEmpty(0).Sum() + stoporders.Where(o => o.Operation == Operation.Sell).Select(o => o.Quantity * o.Price).DefaultIfEmpty(0).Sum()) * SInfo.LotSize;
            decimal money_buy_open = (orders.Where(o => o.Operation == Operation.Buy).Select(o => o.Quantity * o.Price).DefaultIfEmpty(0).Sum() + stoporders.Where(o => o.Operation == Operation.Buy).Select(o => o.Quantity * o.Price).DefaultIfEmpty(0).Sum()) * SInfo.LotSize;
            decimal avr_price = GetAveragePositionPrice(client_code, account, class_code, sec_code, 0);

            DepoLimit dl = new DepoLimit(sec_code, account, client_code, pos_open, pos_open, pos_cur, pos_open, sell, buy, money_buy_open, money_sell_open, avr_price);
            DL_List.AddOrUpdate(dl, a => a.FirmId == dl.FirmId && a.TrdAccountId == dl.TrdAccountId && a.ClientCode == dl.ClientCode && a.SecCode == dl.SecCode);

            OnDepoLimitCall(dl);
        }

        /// <summary>
        /// Rebuilds the futures holding from the account's FORTS trades and position, ignoring
        /// client code. Trades before today's server date form the start figures: earlier buys of 5
        /// and sells of 2 give StartNet 3, StartBuy 3 and StartSell 0; today's buy of 1 and sell of
        /// 4 give TodayBuy 1, TodaySell 4 and TotalNet 0. Margin and limit figures are set to 0.
        /// </summary>
        private static void UpdateFuturesClientHolding(string account, string class_code, string sec_code)
        {
            IPositionInfo pos = getPosition(string.Empty, account, class_code, sec_code, 0);
            ITrade[] trades = getTrades(string.Empty, account, class_code, sec_code);
            ITrade[] trades_today =trades.Where(t => t.DateTime.Date == ConnectorHelper.Connector.ServerDateTime.Date).ToArray();

            int t_net = trades.Where(t => t.DateTime.Date < ConnectorHelper.Connector.ServerDateTime.Date).Sum(t => t.Operation == Operation.Buy ? t.Quantity : (-1* t.Quantity));
            int s_net = t_net > 0 ? t_net : 0;
            int b_net = t_net < 0 ? Math.Abs(t_net) : 0;

            int tod_buy = trades_today.Where(t => t.Operation == Operation.Buy).Sum(t => t.Quantity);
            int tod_sell = trades_today.Where(t => t.Operation == Operation.Sell).Sum(t => t.Quantity);
            int pos_current = pos.Quantity;
            int pos_buy = pos.Quantity > 0 ? pos.Quantity : 0;
            int pos_sell = pos.Quantity < 0 ? Math.Abs(pos.Quantity) : 0;

            decimal cbpl_used = 0;
            decimal cbpl_planned = 0;
            decimal var_margin = 0;
            decimal avr_price = GetAveragePositionPrice(string.Empty, account, class_code, sec_code, 0);
            decimal position_value = 0;
            decimal real_varmargin = 0;
            decimal total_varmargin = 0;

            FuturesClientHolding fch = new FuturesClientHolding(account, sec_code, s_net, b_net, t_net, tod_buy, tod_sell, pos_current, pos_buy, pos_sell, cbpl_used, cbpl_planned, var_margin, avr_price, position_value, real_varmargin, total_varmargin);
            FCH_List.AddOrUpdate(fch, a => a.FirmId == fch.FirmId && a.TrdAccountId == fch.TrdAccountId && a.SecCode == fch.SecCode);
            OnFuturesClientHoldingCall(fch);
        }
        /// <summary>
        /// Looks up the account's commission entry and applies the close or open exchange rate; an
        /// account without an entry pays 0.
        /// </summary>
        private static decimal CalculateExchangeCommission(string Account, int Quantity, decimal Volume, bool IsClose)
        {
            CommissionsInfo comm = Commissions_List.SingleOrDefault(c => c.Account == Account);
            if (comm == null)
            {
                return 0;
            }
            return CalculateCommission(comm, Quantity, Volume, IsClose ? comm.USR_ExchangeCommissionClose : comm.USR_ExchangeCommissionOpen);
        }
        /// <summary>
        /// Same as the exchange commission, using the broker close or open rate.
        /// </summary>
        private static decimal CalculateBrokerCommission(string Account, int Quantity, decimal Volume, bool IsClose)
        {
            CommissionsInfo comm = Commissions_List.SingleOrDefault(c => c.Account == Account);
            if (comm == null)
            {
                return 0;
            }
            return CalculateCommission(comm, Quantity, Volume, IsClose ? comm.USR_BrokerCommissionClose : comm.USR_BrokerCommissionOpen);
        }
        /// <summary>
        /// Type 0 charges a percentage of the volume, type 1 a fixed amount per lot or contract,
        /// any other type nothing. Examples: volume 7515 at 0.05 gives 3.7575; 3 contracts at 2
        /// give 6. The result is rounded to 6 decimals, halves to even, and Normalize strips
        /// trailing zeros.
        /// </summary>
        internal static decimal CalculateCommission(CommissionsInfo comm, int Quantity, decimal Volume, decimal comm_koef)
        {
            decimal result = 0;
            switch (comm.USR_CommissionType)
            {
                //процент
                case 0:
                    result = Volume / 100 * comm_koef;
                    break;
                //за контракт
                case 1:
                    result = Quantity * comm_koef;
                    break;
            }
            return Normalize(Math.Round(result, 6));
        }

        /// <summary>
        /// Derives the average entry price from the trades kept in the position since it was last
        /// flat, as OnTradeUpdate clears them at zero. Sell values count positive and buy values
        /// negative, divided by quantity and lot size, sign dropped: buying 3 lots of 10 at 100
        /// gives |−3000 / 3 / 10| = 100. With lot 1, buying 5 at 100 then selling 2 at 110 gives
        /// |(−500 + 220) / 3| = 93.33…, so partial exits shift the average.
        /// </summary>
        private static decimal GetAveragePositionPrice(string client_code, string account, string class_code, string sec_code, int limit_kind)
        {
            decimal res = 0;
            PositionInfo pos = (PositionInfo)getPosition(client_code, account, class_code, sec_code, limit_kind);
            if (pos.Quantity == 0 || pos.Trades.Count == 0)
            {
                return 0;
            }
            ISecurityInfo SInfo = ConnectorHelper.Connector.getSecurityInfo(class_code, sec_code);
            if(SInfo != null)
            {
                decimal lotsize = 1;
                if(ConnectorHelper.GetExchange(class_code)== ExchangeType.FORTS)
                {
                    // On FORTS each trade's Value / Price is its money per price unit, so this sum
                    // over the contracts is the factor per contract: 130000 / 100000 / 2 = 0.65,
                    // which turns a value of 130000 for 2 contracts back into a price of 100000.
                    lotsize = pos.Trades.Sum(a => a.Value / a.Price) / pos.Trades.Sum(a => a.Quantity);
                }
                else if(SInfo.LotSize > 0)
                {
                    lotsize = SInfo.LotSize;
                }
                decimal price = Math.Abs(pos.Trades.Sum(t => t.Value * (t.Operation == Operation.Sell ? 1 : -1)) / pos.Quantity / lotsize);
                if (SInfo.StepPrice == 0)
                {
                    res = price;
                }
                else
                {
                    // Longs are rounded to the nearest step and shorts floored to it; with a zero
                    // step the raw price is kept.
                    res = pos.Quantity > 0 ? Math.Round(price / SInfo.StepPrice) * SInfo.StepPrice : Math.Floor(price / SInfo.StepPrice) * SInfo.StepPrice;
                }
            }
            else
            {
                res = 0;
                LogHelper.Add(EventType.Emulator, $"Имитация. Не удается получить информацию по инструменту {sec_code}/{class_code}", LogIcon.Warning);
            }

            return res;
        }

        /// <summary>
        /// Returns the result stored when the matching settings item was last switched off, or null
        /// if it never was.
        /// </summary>
        public static TradeResult getLastTradeResult(ISecInfo sec_info)
        {
            return Results_List.SingleOrDefault(a => a.ClientCode == sec_info.ClientCode && a.Account == sec_info.Account && a.ClassCode == sec_info.ClassCode && a.SecCode == sec_info.SecCode);
        }
        /// <summary>
        /// Dividing a decimal by 1 written with 28 fractional zeros drops trailing zeros from its
        /// scale, so 1.500000m becomes 1.5; the price fields of transaction parameters are
        /// formatted from such values.
        /// </summary>
        private static decimal Normalize(decimal value)
        {
            return value / 1.0000000000000000000000000000m;
        }
        /// <summary>
        /// Округлить до ближайшего шага цены.
        /// </summary>
        private static decimal RoundToStepPrice(ISecurityInfo SInfo, decimal value)
        {
            // A missing security or a non-positive step leaves the value unchanged. Otherwise it
            // rounds to the nearest multiple of the step, halves to even: 0.12 with step 0.05 is
            // 2.4 steps, giving 0.10, and 0.125 is 2.5 steps, also giving 0.10.
            if (SInfo == null || SInfo.StepPrice <= 0)
            {
                return value;
            }
            return Math.Round(value / SInfo.StepPrice) * SInfo.StepPrice;
        }
        #endregion

        #region Внешние функции
        #region Данные сервера

        /// <summary>
        /// Структура харнящая настройки комиссий для конкретней стратегии
        /// </summary>
        public class CommissionsInfo
        {
            /// <summary>
            /// Always built from the prefix and the settings id, not copied from the item's own
            /// account, so lookups by an EMUACC_PREFIX_&lt;id&gt; account find it.
            /// </summary>
            public string Account { get; }
            /// <summary>
            /// 0 means a percentage of volume and 1 a fixed amount per lot or contract, as
            /// CalculateCommission reads it.
            /// </summary>
            public int USR_CommissionType { get; }
            /// <summary>
            /// Open rates apply to trades that open or add to a position, Close rates to trades
            /// that reduce it.
            /// </summary>
            public decimal USR_ExchangeCommissionOpen { get; }
            public decimal USR_ExchangeCommissionClose { get; }
            public decimal USR_BrokerCommissionOpen { get; }
            public decimal USR_BrokerCommissionClose { get; }

            public CommissionsInfo(ISettingsExtended S)
            {
                Account = $"{ EMUACC_PREFIX }_{ S.id }";
                USR_CommissionType = S.USR_CommissionType;
                USR_ExchangeCommissionOpen = S.USR_ExchangeCommissionOpen;
                USR_ExchangeCommissionClose = S.USR_ExchangeCommissionClose;
                USR_BrokerCommissionOpen = S.USR_BrokerCommissionOpen;
                USR_BrokerCommissionClose = S.USR_BrokerCommissionClose;
            }
        }

        /// <summary>
        /// Структура ILastPriceInfo
        /// </summary>
        public struct PriceInfo : ILastPriceInfo
        {
            /// <summary>
            /// Код класса
            /// </summary>
            public string ClassCode { get; }
            /// <summary>
            /// Код инструмента
            /// </summary>
            public string SecCode { get; }
            /// <summary>
            /// Цена последней сделки
            /// </summary>
            public decimal LastPrice { get; }
            /// <summary>
            /// Цена спроса
            /// </summary>
            public decimal Bid { get; }
            /// <summary>
            /// Цена предложения
            /// </summary>
            public decimal Offer { get; }
            /// <summary>
            /// default(PriceInfo) has LastPrice 0, which UpdateOrders reads as no prices for the
            /// instrument.
            /// </summary>
            public PriceInfo(string ClassCode, string SecCode, decimal LastPrice, decimal Bid, decimal Offer)
            {
                this.ClassCode = ClassCode;
                this.SecCode = SecCode;
                this.LastPrice = LastPrice;
                this.Bid = Bid;
                this.Offer = Offer;
            }
        }
        /// <summary>
        /// Класс TransactionReply
        /// </summary>
        public class TransactionReply : ITransactionReply, ICloneable
        {
            /// <summary>
            /// All setters are private and used only in the constructor, so a reply never changes
            /// after it is built from the parameter dictionary that SendOrder, NewStopOrder or a
            /// kill method assembles.
            /// </summary>
            public long TransID { get; private set; }
            public string Info { get; private set; }
            public TransOwner Owner { get; private set; }
            public string Action { get; private set; }
            public string Account { get; private set; }
            public string ClientCode { get; private set; }
            public string ClassCode { get; private set; }
            public string SecCode { get; private set; }
            public TransactionStatus Status { get; private set; }
            public string ResultMsg { get; private set; }
            public DateTime CreatedTime { get; private set; }
            public DateTime? ReplyTime { get; private set; }
            public long? OrderNum { get; private set; }
            public decimal? Price { get; private set; }
            public int? Quantity { get; private set; }
            public int? Balance { get; private set; }
            public string FirmID { get; private set; }
            public Operation? Operation { get; private set; }
            public object Tag { get; private set; }
            /// <summary>
            /// Keys absent from the dictionary give 0, empty strings or null. TRANS_ID and the
            /// order keys go through Convert.ToInt64, which throws on text that is not a number;
            /// the callers here always write numbers.
            /// </summary>
            public TransactionReply(Dictionary<string, string> trans_prams, TransOwner Owner, string Info, object Tag = null)
            {
                TransID = trans_prams.ContainsKey("TRANS_ID") ? Convert.ToInt64(trans_prams["TRANS_ID"]) : 0;

                Action = trans_prams.ContainsKey("ACTION") ? trans_prams["ACTION"] : string.Empty;
                Account = trans_prams.ContainsKey("ACCOUNT") ? trans_prams["ACCOUNT"] : string.Empty;
                ClientCode = trans_prams.ContainsKey("CLIENT_CODE") ? trans_prams["CLIENT_CODE"] : string.Empty;
                SecCode = trans_prams.ContainsKey("SECCODE") ? trans_prams["SECCODE"] : string.Empty;
                ClassCode = trans_prams.ContainsKey("CLASSCODE") ? trans_prams["CLASSCODE"] : string.Empty;
                Status = TransactionStatus.SentToQUIK;
                ResultMsg = string.Empty;
                // CreatedTime uses the local clock, not server time; getTransactions(ISecInfo,
                // int) measures its window on the local clock too.
                CreatedTime = DateTime.Now;
                ReplyTime = DateTime.Now.AddMilliseconds(1);

                this.Owner = Owner;
                this.Info = Info;
                this.Tag = Tag;

                // ORDER_KEY wins over STOP_ORDER_KEY; new-order and new-stop replies carry neither
                // and get null.
                if (trans_prams.ContainsKey("ORDER_KEY"))
                {
                    OrderNum = Convert.ToInt64(trans_prams["ORDER_KEY"]);
                }
                else if (trans_prams.ContainsKey("STOP_ORDER_KEY"))
                {
                    OrderNum = Convert.ToInt64(trans_prams["STOP_ORDER_KEY"]);
                }
                else
                {
                    OrderNum = null;
                }

                // Price, quantity and balance stay null even when the dictionary holds PRICE and
                // QUANTITY.
                Price = null;

                Quantity = null;

                Balance = null;

                FirmID = string.Empty;

                // "B" maps to Buy, any other value to Sell, and a missing key to null.
                Operation = trans_prams.ContainsKey("OPERATION") ? trans_prams["OPERATION"] == "B" ? StrategyInterface.Operation.Buy : StrategyInterface.Operation.Sell : null;
            }
            /// <summary>
            /// Shallow copy; Tag is shared by reference with the original.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }
        }
        /// <summary>
        /// Класс Order
        /// </summary>
        public class Order : IOrder, ICloneable
        {
            // In IOrder's order: Mono's orders table reads a column's property by its place in
            // IOrder from the row's own class.
            public long OrderNum { get; }
            public long TransID { get; }
            public Operation Operation { get; }
            public string Account { get; }
            public string ClientCode { get; }
            public string ClassCode { get; }
            public string SecCode { get; }
            public decimal Price { get; }
            public int Quantity { get; }
            private int _Balance;
            /// <summary>
            /// Balance and State are locked because UpdateOrders on the worker thread and API
            /// callers on other threads read and write them.
            /// </summary>
            public int Balance { get { lock (threadLock) { return _Balance; } } set { lock (threadLock) { _Balance = value; } } }
            private OrderState _State;
            public OrderState State { get { lock (threadLock) { return _State; } } set { lock (threadLock) { _State = value; } } }
            public DateTime Datetime { get; }
            public bool IsLinkedOrder { get; }
            /// <summary>
            /// False when created, so the first matching pass may fill at the bid or offer;
            /// UpdateOrders sets it after that pass.
            /// </summary>
            public bool IsLimitOrder { get; set; }
            private object threadLock = new object();
            /// <summary>
            /// Numbering is per type: orders and stop orders each count from 1 on their own, so an
            /// order and a stop order can share a number, and each lookup searches one list.
            /// </summary>
            private static int lastOrdNum;
            private static int OrdNum { get { return Interlocked.Increment(ref lastOrdNum); } }
            public Order(long TransID, Operation Operation, string Account, string ClientCode, string ClassCode, string SecCode, decimal Price, int Quantity, int Balance, bool IsLinkedOrder = false, DateTime? Time = null)
            {
                // Time defaults to the connector's server time, which expiry checks and the
                // getOrders ordering use.
                Datetime = Time ?? ConnectorHelper.Connector.ServerDateTime;
                State = OrderState.Active;
                OrderNum = OrdNum;
                this.TransID = TransID;
                this.Operation = Operation;
                this.Account = Account;
                this.ClientCode = ClientCode;
                this.ClassCode = ClassCode;
                this.SecCode = SecCode;
                this.Price = Price;
                this.Quantity = Quantity;
                this.Balance = Balance;
                this.IsLinkedOrder = IsLinkedOrder;
            }
            /// <summary>
            /// Copied under the lock so State and Balance in the copy come from one moment.
            /// </summary>
            public object Clone()
            {
                lock (threadLock)
                {
                    return this.MemberwiseClone();
                }
            }
        }

        /// <summary>
        /// Класс StopOrder
        /// </summary>
        public class StopOrder : IStopOrder, ICloneable
        {
            // In IStopOrder's order, as Order is in IOrder's.
            public long OrderNum { get; }
            public long TransId { get; }
            public DateTime OrderDateTime { get; }
            public Operation Operation { get; }
            public StopOrderType StopOrderType { get; }
            private OrderState _State;
            public OrderState State { get { lock (threadLock) { return _State; } } set { lock (threadLock) { _State = value; } } }
            public string Account { get; }
            public string ClientCode { get; }
            public string ClassCode { get; }
            public string SecCode { get; }
            public decimal Price { get; }
            public decimal StopPrice { get; }
            public decimal TakePrice { get; }
            public int Quantity { get; }
            private int _Balance;
            public int Balance { get { lock (threadLock) { return _Balance; } } set { lock (threadLock) { _Balance = value; } } }
            private long _LinkedOrder;
            /// <summary>
            /// Number of the limit order sent when this stop triggered, or 0 if none was placed.
            /// </summary>
            public long LinkedOrder { get { lock (threadLock) { return _LinkedOrder; } } set { lock (threadLock) { _LinkedOrder = value; } } }
            /// <summary>
            /// CoOrderNum and CoOrderPrice describe the limit placed together with a
            /// WithLinkedLimitOrder stop at creation, set through SetCoOrderInfo.
            /// </summary>
            public long CoOrderNum { get; private set; }
            public decimal CoOrderPrice { get; private set; }
            public decimal Offset { get; }
            public bool OffsetIsPercent { get; }
            public decimal Spread { get; }
            public bool SpreadIsPercent { get; }
            public DateTime Expiry { get; }
            public bool Rejected { get; }
            public bool IsWaitingActivation { get; set; }
            /// <summary>
            /// Set by UpdateOrders when a take-profit with an offset first reaches TakePrice, and
            /// cleared when the trailing trigger fires.
            /// </summary>
            public bool MinMaxCalculation { get; set; }
            public bool CanceledBecauseLinkedOrderIsCanceled { get; set; }
            public bool CanceledBecauseLinkedOrderIsExecuted { get; set; }
            public bool RejectedLimits { get; }
            public bool ExpiryToday { get; }
            public bool Kill_if_linked_order_partly_filled { get; }

            private decimal _MaxTakePrice;
            /// <summary>
            /// Extremes of the last price while trailing; locked because API callers may read them
            /// while the worker updates them.
            /// </summary>
            public decimal MaxTakePrice { get { lock (threadLock) { return _MaxTakePrice; } } set { lock (threadLock) { _MaxTakePrice = value; } } }
            private decimal _MinTakePrice;
            public decimal MinTakePrice { get { lock (threadLock) { return _MinTakePrice; } } set { lock (threadLock) { _MinTakePrice = value; } } }

            private object threadLock = new object();

            private static int lastOrdNum;
            private static int OrdNum { get { return Interlocked.Increment(ref lastOrdNum); } }
            /// <summary>
            /// Balance starts equal to quantity, and Rejected and RejectedLimits are always false.
            /// </summary>
            public StopOrder(long TransId, StopOrderType StopType, Operation Operation, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today, DateTime? expiry_date, bool kill_if_linked_order_partly_filled, DateTime? Time = null)
            {
                OrderDateTime = Time ?? ConnectorHelper.Connector.ServerDateTime;
                State = OrderState.Active;
                OrderNum = OrdNum;
                this.TransId = TransId;
                this.Operation = Operation;
                this.Account = Account;
                this.ClientCode = ClientCode;
                this.ClassCode = ClassCode;
                this.SecCode = SecCode;
                StopOrderType = StopType;
                ExpiryToday = expiry_today;
                // An explicit date wins; otherwise a today-only stop expires at midnight after its
                // creation day and any other stop runs one year. Placed at 14:30 with
                // expiry_today, it is killed on the first pass after the next midnight.
                Expiry = expiry_date.HasValue ? expiry_date.Value : (expiry_today ? OrderDateTime.Date.AddDays(1) : OrderDateTime.Date.AddYears(1));
                Price = price;
                Quantity = quantity;
                Balance = quantity;
                Offset = offset;
                OffsetIsPercent = offset_is_percent;
                Spread = spread;
                SpreadIsPercent = spread_is_percent;
                IsWaitingActivation = false;
                MinMaxCalculation = false;
                Rejected = false;
                RejectedLimits = false;
                CanceledBecauseLinkedOrderIsCanceled = false;
                CanceledBecauseLinkedOrderIsExecuted = false;
                LinkedOrder = 0;
                CoOrderNum = 0;
                CoOrderPrice = 0;
                StopPrice = stopprice;
                TakePrice = takeprice;
                // The partly-filled flag is kept only for WithLinkedLimitOrder stops; every other
                // kind stores false.
                Kill_if_linked_order_partly_filled = StopType == StopOrderType.WithLinkedLimitOrder ? kill_if_linked_order_partly_filled : false;
            }
            /// <summary>
            /// Called by NewStopOrder after the linked limit is placed and before the stop enters
            /// the list; locked so number and price change together.
            /// </summary>
            public void SetCoOrderInfo(long CoOrderNum, decimal CoOrderPrice)
            {
                lock (threadLock)
                {
                    this.CoOrderNum = CoOrderNum;
                    this.CoOrderPrice = CoOrderPrice;
                }
            }
            /// <summary>
            /// Copied under the lock so the locked fields in the copy come from one moment.
            /// </summary>
            public object Clone()
            {
                lock (threadLock)
                {
                    return this.MemberwiseClone();
                }
            }
        }
        /// <summary>
        /// Класс Trade
        /// </summary>
        public class Trade : ITrade
        {
            // In ITrade's order: Mono's trades table reads a column's property by its place in
            // ITrade from the row's own class.
            public long TradeNum { get; }
            public long OrderNum { get; }
            public long TransID { get; }
            public DateTime DateTime { get; }
            public Operation Operation { get; }
            public decimal Price { get; }
            public int Quantity { get; }
            public decimal Value { get; }
            public string Account { get; }
            public string ClientCode { get; }
            public string ClassCode { get; }
            public string SecCode { get; }
            public string FirmId { get; }
            public decimal BrokerCommission { get; }
            public decimal ClearingCommission { get; }
            public decimal ExchangeCommission { get; }
            public decimal TechCenterCommission { get; }
            //Комиссия ТС
            public decimal TSCommission { get; }
            /// <summary>
            /// Trade numbers count from 1 per run; getTrades uses them to order trades that share a
            /// time.
            /// </summary>
            private static int lastTrdNum;
            private static int TrdNum { get { return Interlocked.Increment(ref lastTrdNum); } }
            public Trade(long OrderNum, long TransID, decimal Price, Operation Operation, int Quantity, decimal Value, string Account, string ClientCode, string ClassCode, string SecCode, decimal ClearingCommission, decimal ExchangeCommission, decimal TechCenterCommission, decimal BrokerCommission, DateTime? Time = null)
            {
                DateTime = Time ?? ConnectorHelper.Connector.ServerDateTime;
                // "EMUACC_7" becomes "EMUFIRM_7": every occurrence of the account prefix is
                // removed and the firm prefix put in front, as TradeAccountInfo, DepoLimit and
                // FuturesClientHolding do, so firm matches line up.
                FirmId = EMUFIRM_PREFIX + Account.Replace(EMUACC_PREFIX, string.Empty);
                TradeNum = TrdNum;
                this.OrderNum = OrderNum;
                this.TransID = TransID;
                this.Price = Price;
                this.Operation = Operation;
                this.Quantity = Quantity;
                this.Value = Value;
                this.ClientCode = ClientCode;
                this.Account = Account;
                this.SecCode = SecCode;
                this.ClassCode = ClassCode;
                this.ClearingCommission = ClearingCommission;
                this.ExchangeCommission = ExchangeCommission;
                this.TechCenterCommission = TechCenterCommission;
                this.BrokerCommission = BrokerCommission;
                // The emulator passes 0 clearing and tech-center commissions, so TSCommission
                // equals the exchange commission.
                TSCommission = ClearingCommission + ExchangeCommission + TechCenterCommission;
            }
        }

        public class TradeAccountInfo : ITradeAccountInfo
        {
            public string[] ClassCodes { get; }
            public string FirmId { get; }
            public string TrdAccId { get; }
            public string Description { get; }
            public int FullCoveredSell { get; }
            public string MainTrdAccId { get; }
            public string BankId_T0 { get; }
            public string BankId_TPlus { get; }
            public int TrdAccType { get; }
            public string DepunitId { get; }
            public int Status { get; }
            public int FirmUse { get; }
            public string DepAccId { get; }
            public string BankAccId { get; }

            /// <summary>
            /// Only the account id and the firm id derived from it vary; every other field has a
            /// fixed value.
            /// </summary>
            public TradeAccountInfo(string account_id)
            {
                TrdAccId = account_id;
                FirmId = EMUFIRM_PREFIX + account_id.Replace(EMUACC_PREFIX, string.Empty);

                ClassCodes = new string[] { };
                Description = string.Empty;
                FullCoveredSell = 0;
                MainTrdAccId = string.Empty;
                BankId_T0 = string.Empty;
                BankId_TPlus = string.Empty;
                TrdAccType = 3;
                DepunitId = string.Empty;
                Status = 0;
                FirmUse = 0;
                DepAccId = string.Empty;
                BankAccId = string.Empty;
            }
        }
        public class PositionInfo : IPositionInfo, ICloneable
        {
            public string Account { get; }
            public string ClientCode { get; }
            public string FirmId { get; }
            public string SecCode { get; }
            public string ClassCode { get; }
            private int _Quantity;
            /// <summary>
            /// Changes only through OnTradeUpdate, under the same lock.
            /// </summary>
            public int Quantity { get { lock (threadLock) { return _Quantity; } } }
            private object threadLock = new object();
            public long LastTradeNum { get; private set; }
            public List<ITrade> Trades { get; private set; }

            /// <summary>
            /// A blank position with no codes and quantity 0; getPosition returns one, unsaved, for
            /// unregistered accounts.
            /// </summary>
            public PositionInfo()
            {
                Trades = new List<ITrade>();
                LastTradeNum = 0;
            }

            public PositionInfo(string Account, string ClientCode, string ClassCode, string SecCode, string FirmId, int Quantity) : this()
            {
                this.Account = Account;
                this.ClientCode = ClientCode;
                this.FirmId = FirmId;
                this.ClassCode = ClassCode;
                this.SecCode = SecCode;
                _Quantity = Quantity;
            }

            /// <summary>
            /// Buys add and sells subtract the trade's quantity. When the result is 0 the trade
            /// list is emptied, so averages start fresh after each flat; otherwise the trade is
            /// appended unless a trade with its number is already present.
            /// </summary>
            public void OnTradeUpdate(ITrade trd)
            {
                lock (threadLock)
                {
                    LastTradeNum = trd.TradeNum;
                    _Quantity += trd.Quantity * (trd.Operation == Operation.Buy ? 1 : -1);
                    if (_Quantity == 0)
                    {
                        if (Trades.Count > 0)
                        {
                            Trades.Clear();
                        }
                    }
                    else
                    {
                        if (!Trades.Any(a => a.TradeNum == trd.TradeNum))
                        {
                            Trades.Add(trd);
                        }
                    }
                }
            }

            public object Clone()
            {
                lock (threadLock)
                {
                    // The copy gets its own list of trades, so a reader of it does not race with
                    // OnTradeUpdate on the stored position.
                    var clone = (PositionInfo)this.MemberwiseClone();
                    clone.Trades = new List<ITrade>(Trades);
                    return clone;
                }
            }
        }
        public class MoneyLimit : IMoneyLimit
        {
            public string CurrencyCode { get; }
            public string Tag { get; }
            public string FirmId { get; }
            public string ClientCode { get; }
            public decimal OpenBalance { get; }
            private readonly decimal openLimit;
            public decimal OpenLimit { get { return this.openLimit; } }
            public decimal CurrentBalance { get; }
            private readonly decimal currentLimit;
            public decimal CurrentLimit { get { return this.currentLimit; } }
            private readonly decimal locked;
            public decimal Locked { get { return this.locked; } }
            private readonly decimal lockedValueCoef;
            public decimal LockedValueCoef { get { return this.lockedValueCoef; } }
            private readonly decimal lockedMarginValue;
            public decimal LockedMarginValue { get { return this.lockedMarginValue; } }
            public decimal Leverage { get; }
            public int LimitKind { get; }
            private readonly decimal waPositionPrice;
            public decimal WAPositionPrice { get { return this.waPositionPrice; } }
            private readonly decimal ordersCollateral;
            public decimal OrdersCollateral { get { return this.ordersCollateral; } }
            private readonly decimal positionsCollateral;
            public decimal PositionsCollateral { get { return this.positionsCollateral; } }
            /// <summary>
            /// Fixed figures: balances of 1000000 and leverage 2, the rest 0; nothing here follows
            /// trades.
            /// </summary>
            public MoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
            {
                CurrencyCode = curr_code;
                Tag = tag;
                FirmId = firm_id;
                ClientCode = client_code;
                OpenBalance = 1000000;
                openLimit = 0;
                CurrentBalance = 1000000;
                currentLimit = 0;
                locked = 0;
                lockedValueCoef = 0;
                lockedMarginValue = 0;
                Leverage = 2;
                LimitKind = limit_kind;
                waPositionPrice = 0;
                ordersCollateral = 0;
                positionsCollateral = 0;

            }
        }
        public class FuturesLimit : IFuturesLimit
        {
            public string FirmId { get; }
            public string TrdAccountId { get; }
            public int LimitType { get; }
            public decimal LiquidityCoef { get; }
            public decimal CbpPrevLimit { get; }
            public decimal CbpLimit { get; }
            private readonly decimal cbplused;
            public decimal Cbplused { get { return this.cbplused; } }
            public decimal CbplPlanned { get; }
            private readonly decimal varMargin;
            public decimal VarMargin { get { return this.varMargin; } }
            private readonly decimal accruedint;
            public decimal Accruedint { get { return this.accruedint; } }
            private readonly decimal cbplusedForOrders;
            public decimal CbplusedForOrders { get { return this.cbplusedForOrders; } }
            private readonly decimal cbplusedForPositions;
            public decimal CbplusedForPositions { get { return this.cbplusedForPositions; } }
            private readonly decimal optionsPremium;
            public decimal OptionsPremium { get { return this.optionsPremium; } }
            private readonly decimal tsComission;
            public decimal TSComission { get { return this.tsComission; } }
            public decimal Kgo { get; }
            public string CurrCode { get; }
            private readonly decimal realVarMargin;
            public decimal RealVarMargin { get { return this.realVarMargin; } }
            /// <summary>
            /// Fixed figures: previous and current limits and the planned balance are 1000000, the
            /// coefficients 1 and the rest 0; the currency defaults to "SUR".
            /// </summary>
            public FuturesLimit(string firmid, string account, int limit_type, string currcode = "SUR")
            {
                FirmId = firmid;
                TrdAccountId = account;
                LimitType = limit_type;
                LiquidityCoef = 1;
                CbpPrevLimit = 1000000;
                CbpLimit = 1000000;
                cbplused = 0;
                CbplPlanned = 1000000;
                varMargin = 0;
                accruedint = 0;
                cbplusedForOrders = 0;
                cbplusedForPositions = 0;
                optionsPremium = 0;
                tsComission = 0;
                Kgo = 1;
                CurrCode = currcode;
                realVarMargin = 0;
            }
        }
        public class DepoLimit : IDepoLimit
        {
            public string SecCode { get; }
            public string TrdAccountId { get; }
            public string FirmId { get; }
            public string ClientCode { get; }
            public int OpenBalance { get; }
            public int OpenLimit { get; }
            public int CurrentBalance { get; }
            public int CurrentLimit { get; }
            public int LockedSell { get; }
            public int LockedBuy { get; }
            public decimal LockedBuyValue { get; }
            public decimal LockedSellValue { get; }
            public decimal AwgPositionPrice { get; }
            public int LimitKind { get; }

            /// <summary>
            /// The firm id is derived from the account as for trades, and LimitKind is always 0.
            /// </summary>
            public DepoLimit(string SecCode, string TrdAccountId, string ClientCode, int OpenBalance, int OpenLimit, int CurrentBalance, int CurrentLimit, int LockedSell, int LockedBuy, decimal LockedBuyValue, decimal LockedSellValue, decimal AwgPositionPrice)
            {
                this.SecCode = SecCode;
                this.TrdAccountId = TrdAccountId;
                FirmId = EMUFIRM_PREFIX + TrdAccountId.Replace(EMUACC_PREFIX, string.Empty);
                this.ClientCode = ClientCode;
                this.OpenBalance = OpenBalance;
                this.OpenLimit = OpenLimit;
                this.CurrentBalance = CurrentBalance;
                this.CurrentLimit = CurrentLimit;
                this.LockedSell = LockedSell;
                this.LockedBuy = LockedBuy;
                this.LockedBuyValue = LockedBuyValue;
                this.LockedSellValue = LockedSellValue;
                this.AwgPositionPrice = AwgPositionPrice;
                LimitKind = 0;
            }
        }
        public class FuturesClientHolding : IFuturesClientHolding
        {
            public string FirmId { get; }
            public string TrdAccountId { get; }
            public string SecCode { get; }
            public int TypeLimit { get; }
            public int StartBuy { get; }
            public int StartSell { get; }
            public int StartNet { get; }
            public int TodayBuy { get; }
            public int TodaySell { get; }
            public int TotalNet { get; }
            public int OpenBuyS { get; }
            public int OpenSellS { get; }
            public decimal CbplUsed { get; }
            public decimal CbplPlanned { get; }
            public decimal VarMargin { get; }
            public decimal AvrPosnPrice { get; }
            public decimal PositionValue { get; }
            public decimal RealVarMargin { get; }
            public decimal TotalVarMargin { get; }
            public int SessionStatus { get; }

            /// <summary>
            /// The firm id is derived from the account as for trades, and TypeLimit is always 0.
            /// </summary>
            public FuturesClientHolding(string TrdAccountId, string SecCode, int StartBuy, int StartSell, int StartNet, int TodayBuy, int TodaySell, int TotalNet, int OpenBuyS, int OpenSellS, decimal CbplUsed, decimal CbplPlanned, decimal VarMargin, decimal AvrPosnPrice, decimal PositionValue, decimal RealVarMargin, decimal TotalVarMargin)
            {
                FirmId = EMUFIRM_PREFIX + TrdAccountId.Replace(EMUACC_PREFIX, string.Empty);
                this.TrdAccountId = TrdAccountId;
                this.SecCode = SecCode;
                TypeLimit = 0;
                this.StartBuy = StartBuy;
                this.StartSell = StartSell;
                this.StartNet = StartNet;
                this.TodayBuy = TodayBuy;
                this.TodaySell = TodaySell;
                this.TotalNet = TotalNet;
                this.OpenBuyS = OpenBuyS;
                this.OpenSellS = OpenSellS;
                this.CbplUsed = CbplUsed;
                this.CbplPlanned = CbplPlanned;
                this.VarMargin = VarMargin;
                this.AvrPosnPrice = AvrPosnPrice;
                this.PositionValue = PositionValue;
                this.RealVarMargin = RealVarMargin;
                this.TotalVarMargin = TotalVarMargin;
                this.SessionStatus = SessionStatus;
            }
        }

        public class TradeResult
        {
            public string Account { get; }
            public string ClientCode { get; }
            public string ClassCode { get; }
            public string SecCode { get; }
            public decimal FinancialResults { get; }
            public DateTime Time { get; }

            /// <summary>
            /// Stamped with the connector's server time when the result is recorded.
            /// </summary>
            public TradeResult(string Account, string ClientCode, string ClassCode, string SecCode, decimal FinancialResults)
            {
                Time = ConnectorHelper.Connector.ServerDateTime;
                this.Account = Account;
                this.ClientCode = ClientCode;
                this.ClassCode = ClassCode;
                this.SecCode = SecCode;
                this.FinancialResults = FinancialResults;
            }
        }
        #endregion
        #region Данные сервера    
        /// <summary>
        /// Matches on account and security only; null until a FORTS trade has been booked for them.
        /// </summary>
        public static IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code)
        {
            return FCH_List.SingleOrDefault(a => a.TrdAccountId == account && a.SecCode == sec_code);
        }
        /// <summary>
        /// Matches on client, security and account; null until UpdateDepoLimits has run for them.
        /// </summary>
        public static IDepoLimit getDepoEx(string client_code, string account, string firmid, int limit_kind, string sec_code)
        {
            return DL_List.SingleOrDefault(a => a.ClientCode == client_code && a.SecCode == sec_code && a.TrdAccountId == account);
        }
        /// <summary>
        /// Always an empty array.
        /// </summary>
        public static IMoneyLimit[] getMoney(string firm_id)
        {
            return new IMoneyLimit[] { };
        }
        /// <summary>
        /// A new object with the fixed MoneyLimit figures on every call.
        /// </summary>
        public static IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
        {
            return new MoneyLimit(firm_id, client_code, tag, curr_code, limit_kind);
        }
        /// <summary>
        /// A new object with the fixed FuturesLimit figures on every call.
        /// </summary>
        public static IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode)
        {
            return new FuturesLimit(firmid, account, limit_type, currcode);
        }
        /// <summary>
        /// On FORTS the client code is not compared, since FORTS transactions carry no CLIENT_CODE
        /// parameter and their replies store an empty client code.
        /// </summary>
        public static ITransactionReply[] getTransactions(string client_code, string account, string class_code, string sec_code)
        {
            IEnumerable<TransactionReply> res = Transactions.Where(t => t.Account == account && t.ClassCode == class_code && t.SecCode == sec_code);
            if (ConnectorHelper.GetExchange(class_code) != ExchangeType.FORTS)
            {
                res = res.Where(t => t.ClientCode == client_code);
            }
            return res.ToArray();
        }

        /// <summary>
        /// The window uses the local clock, as CreatedTime does: last_seconds 60 keeps replies
        /// created in the last minute.
        /// </summary>
        public static ITransactionReply[] getTransactions(ISecInfo sec_info, int last_seconds)
        {
            DateTime max_time = DateTime.Now.AddSeconds(last_seconds * -1);
            IEnumerable<TransactionReply> res = Transactions.Where(t => t.CreatedTime >= max_time && t.Account == sec_info.Account && t.ClassCode == sec_info.ClassCode && t.SecCode == sec_info.SecCode);
            if (ConnectorHelper.GetExchange(sec_info.ClassCode) != ExchangeType.FORTS)
            {
                res = res.Where(t => t.ClientCode == sec_info.ClientCode);
            }
            return res.ToArray();
        }

        /// <summary>
        /// Every stored reply was created with a fresh id from transId, so at most one matches an
        /// account and id.
        /// </summary>
        public static ITransactionReply getTransaction(string Account, long TransID)
        {
            return Transactions.SingleOrDefault(a => a.Account == Account && a.TransID == TransID);
        }

        /// <summary>
        /// A snapshot array of the registered accounts.
        /// </summary>
        public static ITradeAccountInfo[] getTradeAccounts()
        {
            return TradeAccounts.ToArray();
        }

        public static ITradeAccountInfo getTradeAccount(string account_id)
        {
            return TradeAccounts.SingleOrDefault(a => a.TrdAccId == account_id);
        }

        /// <summary>
        /// Always null; callers must handle a missing portfolio.
        /// </summary>
        public static IPortfolioInfo getPortfolioInfo(string firm_id, string client_code, int limit_kind)
        {
            return null;
        }
        public static IPortfolioInfoEx getPortfolioInfoEx(string firm_id, string client_code, int limit_kind)
        {
            return null;
        }
        /// <summary>
        /// Returns the same fixed MaxBuySell, built from the constant 10000 and 0, whatever the
        /// arguments.
        /// </summary>
        public static IMaxBuySell CalcBuySell(string class_code, string sec_code, string client_code, string account, decimal price, Operation operation, bool is_market = false)
        {
            return new MaxBuySell(maxQueueLength, 0);
        }

        public static IPositionInfo getPosition(ISecInfo sec_info)
        {
            return getPosition(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, sec_info.LimitKind);
        }

        /// <summary>
        /// For an unknown account, a blank unsaved position. Otherwise find-or-create under the
        /// Position_List lock (FORTS ignores client code and stores it empty) and return a clone,
        /// so callers cannot alter the stored quantity or trades; even a read leaves a zero
        /// position stored.
        /// </summary>
        public static IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind)
        {
            IPositionInfo res = new PositionInfo();

            ITradeAccountInfo acc = getTradeAccount(account);
            if (acc == null)
            {
                return res;
            }

            ExchangeType Exchange = ConnectorHelper.GetExchange(class_code);

            lock (Position_List)
            {
                PositionInfo pos = Position_List.SingleOrDefault(a => a.Account == account && (Exchange == ExchangeType.FORTS || a.ClientCode == client_code) && a.ClassCode == class_code && a.SecCode == sec_code && a.FirmId == acc.FirmId);


                if (pos == null)
                {
                    pos = new PositionInfo(account, Exchange == ExchangeType.FORTS ? string.Empty : client_code, class_code, sec_code, acc.FirmId, 0);
                    Position_List.Add(pos);
                }

                return (IPositionInfo)pos.Clone();
            }
        }

        /// <summary>
        /// The firm id passed on is derived from the account as elsewhere.
        /// </summary>
        public static IFuturesClientHolding getFuturesHolding(ISecInfo sec_info)
        {
            return getFuturesHolding(EMUFIRM_PREFIX + sec_info.Account.Replace(EMUACC_PREFIX, string.Empty), sec_info.Account, sec_info.SecCode);
        }
        public static IDepoLimit getDepoEx(ISecInfo sec_info)
        {
            return DL_List.SingleOrDefault(a => a.ClientCode == sec_info.ClientCode && a.SecCode == sec_info.SecCode && a.TrdAccountId == sec_info.Account);
        }
        /// <summary>
        /// All accounts' trades, in booking order.
        /// </summary>
        public static ITrade[] getTrades()
        {
            return Trades_List.ToArray();
        }

        /// <summary>
        /// Ordered by time, then by trade number for equal times.
        /// </summary>
        public static ITrade[] getTrades(string client_code, string account)
        {
            var res =
                Trades_List.Where(a => a.ClientCode == client_code && a.Account == account).OrderBy(t => t.DateTime).ThenBy(t => t.TradeNum).ToArray();
            return res;
        }

        /// <summary>
        /// On FORTS the client code is not compared; both branches order by time, then trade
        /// number.
        /// </summary>
        public static ITrade[] getTrades(string client_code, string account, string class_code, string sec_code)
        {
            if (ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS)
            {
                return Trades_List.Where(a => a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).OrderBy(a => a.DateTime).ThenBy(t => t.TradeNum).ToArray();
            }
            return Trades_List.Where(a => a.ClientCode == client_code && a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).OrderBy(a => a.DateTime).ThenBy(t => t.TradeNum).ToArray();
        }

        public static ITrade[] getTrades(ISecInfo sec_info)
        {
            return getTrades(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }
        /// <summary>
        /// A copy of the stored order, or null.
        /// </summary>
        public static IOrder getOrder(string Account, long OrderNum)
        {
            var O = Orders_List.SingleOrDefault(a => a.Account == Account && a.OrderNum == OrderNum);
            if (O == null)
            {
                return null;
            }
            return (IOrder)O.Clone();
        }

        /// <summary>
        /// Copies, oldest first; on FORTS the client code is not compared.
        /// </summary>
        public static IOrder[] getOrders(string client_code, string account, string class_code, string sec_code)
        {
            if (ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS)
            {
                return Orders_List.Where(a => a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).OrderBy(a => a.Datetime).Select(a => (IOrder)a.Clone())
                    .ToArray();
            }
            return Orders_List.Where(a => a.ClientCode == client_code && a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).OrderBy(a => a.Datetime).Select(a => (IOrder)a.Clone())
                .ToArray();
        }

        public static IOrder[] getOrders(ISecInfo sec_info)
        {
            return getOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }
        /// <summary>
        /// Active orders only, as copies, oldest first; UpdateDepoLimits sums these.
        /// </summary>
        public static IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code)
        {
            if (ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS)
            {
                return Orders_List.Where(a => a.State == OrderState.Active && a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).OrderBy(a => a.Datetime).Select(a => (IOrder)a.Clone())
                    .ToArray();
            }

            return Orders_List.Where(a => a.State == OrderState.Active && a.ClientCode == client_code && a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).OrderBy(a => a.Datetime).Select(a => (IOrder)a.Clone())
                .ToArray();
        }

        public static IOrder[] getActiveOrders(ISecInfo sec_info)
        {
            return getActiveOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        /// <summary>
        /// A copy of the stored stop order, or null.
        /// </summary>
        public static IStopOrder getStopOrder(string Account, long OrderNum)
        {
            var O = StopOrders_List.SingleOrDefault(a => a.Account == Account && a.OrderNum == OrderNum);
            if (O == null)
            {
                return null;
            }
            return (IStopOrder)O.Clone();
        }
        /// <summary>
        /// No ordering is applied; on FORTS the client code is not compared.
        /// </summary>
        public static IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            if (ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS)
            {
                StopOrder[] res = StopOrders_List.Where(a => a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).ToArray();
                return res;
            }

            return StopOrders_List.Where(a => a.ClientCode == client_code && a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).Select(a => (IStopOrder)a.Clone())
                .ToArray();
        }

        public static IStopOrder[] getStopOrders(ISecInfo sec_info)
        {
            return getStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }
        /// <summary>
        /// Active stop orders only, as copies in list order; UpdateDepoLimits counts these.
        /// </summary>
        public static IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            if (ConnectorHelper.GetExchange(class_code) == ExchangeType.FORTS)
            {
                return StopOrders_List.Where(a => a.State == OrderState.Active && a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).Select(a => (IStopOrder)a.Clone())
                    .ToArray();
            }
            return StopOrders_List.Where(a => a.State == OrderState.Active && a.ClientCode == client_code && a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).Select(a => (IStopOrder)a.Clone())
                .ToArray();
        }

        public static IStopOrder[] getActiveStopOrders(ISecInfo sec_info)
        {
            return getActiveStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }
        /// <summary>
        /// Places a limit order. A trans_id above 0 is reused and no reply is recorded; with 0 a
        /// fresh id is drawn and a NEW_ORDER reply stored and announced. Rejections (unknown
        /// market, non-positive quantity or price, inactive session) are logged and return null
        /// without a reply. The order starts Active with full balance, is first matched on the next
        /// timer pass, and the returned object is the stored order, not a copy.
        /// </summary>
        public static IOrder SendOrder(string Account, string ClientCode, string ClassCode, string SecCode, Operation type, decimal price, int quantity, TransOwner Owner, string Info, long trans_id = 0, bool IsLinkedOrder = false, object Tag = null)
        {
            long t_id = trans_id > 0 ? trans_id : transId;
            // The current culture's number format is used for the PRICE text, so its decimal
            // separator follows the machine's locale.
            System.Globalization.NumberFormatInfo provider = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

            ExchangeType exch = ConnectorHelper.GetExchange(ClassCode);
            if (exch == ExchangeType.UNKNOWN)
            {
                LogHelper.Add(EventType.Emulator, Account, ClientCode, ClassCode, SecCode, $"Неверные параметры заявки, для кода класса { ClassCode } не определен тип рынка", LogIcon.Warning);
                return null;
            }

            if (quantity <= 0 || price <= 0)
            {
                LogHelper.Add(EventType.Emulator, Account, ClientCode, ClassCode, SecCode, $"Неверные параметры заявки, количество:{ quantity } цена:{ price }", LogIcon.Warning);
                return null;
            }
            if (!IsSessionActive(ClassCode, SecCode))
            {
                LogHelper.Add(EventType.Emulator, Account, ClientCode, ClassCode, SecCode, $"Ошибка создания заявки. Сейчас эта сессия не идет", LogIcon.Warning);
                return null;
            }
            if (trans_id == 0)
            {
                Dictionary<string, string> prams = new Dictionary<string, string>(){{"TRANS_ID", t_id.ToString()},
                    {"OPERATION", type == Operation.Buy ? "B" : "S" }, {"ACCOUNT", Account},{"SECCODE", SecCode},{"CLASSCODE", ClassCode},{"ACTION", "NEW_ORDER"},{ "PRICE", Normalize(price).ToString(provider) },
                    {"QUANTITY", quantity.ToString()}};
                // FORTS replies get no CLIENT_CODE, which is why the transaction lookups skip the
                // client filter there.
                if (exch != ExchangeType.FORTS)
                {
                    prams.Add("CLIENT_CODE", ClientCode);
                }


                addTransaction(new TransactionReply(prams, Owner, Info, Tag));
            }

            Order Order = new Order(t_id, type, Account, ClientCode, ClassCode, SecCode, price, quantity, quantity, IsLinkedOrder);

            Orders_List.Add(Order);

            // Announced as new; on MICEX and SPBXM this also rebuilds the depo limit, so the order
            // shows as locked quantity at once.
            OnOrderCall(Order, true);
            return Order;
        }

        /// <summary>
        /// Returns the transaction id, or 0 when the order was rejected.
        /// </summary>
        public static long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string Info)
        {
            IOrder O = SendOrder(sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, type, price, quantity, owner, Info);
            if (O == null)
            {
                return 0;
            }
            return O.TransID;
        }

        public static long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string Info, object Tag)
        {
            IOrder O = SendOrder(sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, type, price, quantity, owner, Info, 0, false, Tag);
            if (O == null)
            {
                return 0;
            }
            return O.TransID;
        }


        /// <summary>
        /// Recorded as placed by the user, with empty info.
        /// </summary>
        public static long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity)
        {
            IOrder O = SendOrder(sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, type, price, quantity, TransOwner.User, string.Empty);
            if (O == null)
            {
                return 0;
            }
            return O.TransID;
        }

        /// <summary>
        /// Recorded as a user kill with an empty reason.
        /// </summary>
        public static long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum)
        {
            return KillOrder(Account, ClassCode, SecCode, OrderNum, TransOwner.User, string.Empty);
        }

        /// <summary>
        /// Cancels an order by class, security and number. An earlier KILL_ORDER reply for the same
        /// order is returned instead of a new one; as replies keep their initial status, every
        /// repeat returns that first id. The fresh id is drawn before this check, so repeats still
        /// use up a number. An inactive or unknown order still gets a reply, without CLIENT_CODE,
        /// and nothing else changes.
        /// </summary>
        public static long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag)
        {
            int t_id = transId;

            //если эта транзакция уже отправлялась, возвращаем последний ID транзакции
            TransactionReply tr = Transactions.SingleOrDefault(t => t.Action == "KILL_ORDER" && t.OrderNum == OrderNum && t.ClassCode == ClassCode && t.SecCode == SecCode && (t.Status == TransactionStatus.SentToQUIK || t.Status == TransactionStatus.ErrorConnection));
            if (tr != null)
            {
                return tr.TransID;
            }
            Dictionary<string, string> prams = new Dictionary<string, string>()
            {
                {"TRANS_ID", t_id.ToString()},
                {"ACTION", "KILL_ORDER"},
                {"ORDER_KEY", OrderNum.ToString()},
                {"CLASSCODE", ClassCode},
                {"SECCODE", SecCode},
                {"ACCOUNT", Account}
            };
            Order ord = Orders_List.SingleOrDefault(a => a.ClassCode == ClassCode && a.SecCode == SecCode && a.OrderNum == OrderNum && a.State == OrderState.Active);
            if (ord != null)
            {
                prams.Add("CLIENT_CODE", ord.ClientCode);
            }


            addTransaction(new TransactionReply(prams, Owner, Reason, Tag));

            if (ord != null)
            {
                // Killing a linked limit also kills its stop and flags the stop as cancelled by
                // the linked order.
                ord.State = OrderState.Killed;
                OnOrderCall(ord, false);

                //список стоп-заявок, созданных по данной заявке 
                if (ord.IsLinkedOrder)
                {
                    StopOrder stoporder = StopOrders_List.SingleOrDefault(a => a.CoOrderNum == ord.OrderNum && a.State == OrderState.Active);
                    if (stoporder != null)
                    {
                        stoporder.State = OrderState.Killed;
                        stoporder.CanceledBecauseLinkedOrderIsCanceled = true;
                        OnStopOrderCall(stoporder, false);
                    }
                }
            }


            return t_id;
        }

        public static long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason)
        {
            return KillOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, null);
        }

        /// <summary>
        /// Iterates over copies from getActiveOrders; KillOrder finds each stored order by number,
        /// so each active order gets its own KILL_ORDER reply.
        /// </summary>
        public static void KillAllOrders(string client_code, string account, string class_code, string sec_code)
        {
            IOrder[] orders = getActiveOrders(client_code, account, class_code, sec_code);
            if (orders != null)
            {
                foreach (Order O in orders)
                {
                    KillOrder(O.Account, O.ClassCode, O.SecCode, O.OrderNum);
                }
            }
        }

        /// <summary>
        /// Same as the overload above, with the given owner and reason on each reply.
        /// </summary>
        public static void KillAllOrders(string client_code, string account, string class_code, string sec_code, TransOwner owner, string reason)
        {
            IOrder[] orders = getActiveOrders(client_code, account, class_code, sec_code);
            if (orders != null)
            {
                foreach (Order O in orders)
                {
                    KillOrder(O.Account, O.ClassCode, O.SecCode, O.OrderNum, owner, reason);
                }
            }
        }

        public static void KillAllOrders(ISecInfo sec_info)
        {
            KillAllOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        public static void KillAllOrders(ISecInfo sec_info, TransOwner owner, string reason)
        {
            KillAllOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, owner, reason);
        }

        /// <summary>
        /// Новая стоп-заявка
        /// </summary>
        /// <param name="StopType"></param>
        /// <param name="type"></param>
        /// <param name="Owner"></param>
        /// <param name="Info"></param>
        /// <param name="Account"></param>
        /// <param name="ClientCode"></param>
        /// <param name="ClassCode"></param>
        /// <param name="SecCode"></param>
        /// <param name="price"></param>
        /// <param name="stopprice"></param>
        /// <param name="takeprice"></param>
        /// <param name="quantity"></param>
        /// <param name="offset"></param>
        /// <param name="offset_is_percent"></param>
        /// <param name="spread"></param>
        /// <param name="spread_is_percent"></param>
        /// <param name="expiry_today"></param>
        /// <param name="expiry_date"></param>
        /// <param name="kill_if_linked_order_partly_filled"></param>
        /// <returns></returns>
        private static long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, DateTime? expiry_date = null, bool kill_if_linked_order_partly_filled = true)
        {
            // Common path of all stop-order overloads. The id is drawn before validation, so
            // rejected attempts still use one up. Checks run in order: known market, active
            // session, positive quantity, positive price and stop price for kinds with a stop
            // limit, positive take price for kinds with a take, and an expiry date not before
            // today's server date. Each failure logs and returns 0.
            int t_id = transId;
            System.Globalization.NumberFormatInfo provider = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

            ExchangeType exch = ConnectorHelper.GetExchange(ClassCode);
            if (exch == ExchangeType.UNKNOWN)
            {
                LogHelper.Add(EventType.Emulator, Account, ClientCode, ClassCode, SecCode, $"Неверные параметры стоп-заявки, для кода класса { ClassCode } не определен тип рынка", LogIcon.Warning);
                return 0;
            }
            if (!IsSessionActive(ClassCode, SecCode))
            {
                LogHelper.Add(EventType.Emulator, Account, ClientCode, ClassCode, SecCode, $"Ошибка создания стоп-заявки. Сейчас эта сессия не идет", LogIcon.Warning);
                return 0;
            }

            if (quantity <= 0)
            {
                LogHelper.Add(EventType.Emulator, Account, ClientCode, ClassCode, SecCode, $"Неверные параметры стоп-заявки, количество:{ quantity }", LogIcon.Warning);
                return 0;
            }

            if (StopType == StopOrderType.StopLimit || StopType == StopOrderType.TakeProfitAndStopLimit || StopType == StopOrderType.WithLinkedLimitOrder)
            {
                if (price <= 0 || stopprice <= 0)
                {
                    LogHelper.Add(EventType.Emulator, Account, ClientCode, ClassCode, SecCode, $"Неверные параметры стоп-заявки, цена:{ price } стоп-цена:{ stopprice }", LogIcon.Warning);
                    return 0;
                }
            }

            if (StopType == StopOrderType.TakeProfit || StopType == StopOrderType.TakeProfitAndStopLimit || StopType == StopOrderType.WithLinkedLimitOrder)
            {
                if (takeprice <= 0)
                {
                    LogHelper.Add(EventType.Emulator, Account, ClientCode, ClassCode, SecCode, $"Неверные параметры стоп-заявки, тейк-цена:{ takeprice }", LogIcon.Warning);
                    return 0;
                }
            }

            if (expiry_date != null)
            {
                if (expiry_date.Value.Date < ConnectorHelper.Connector.ServerDateTime.Date)
                {
                    LogHelper.Add(EventType.QUIK, $"Неверный срок действия стоп-заявки: { expiry_date.Value:dd.MM.yyyy}", LogIcon.Warning);
                    return 0;
                }
            }


            // EXPIRY_DATE is yyyyMMdd for an explicit date, otherwise TODAY or GTC.
            Dictionary<string, string> prams = new Dictionary<string, string>() {
                {"TRANS_ID", t_id.ToString()},
                {"OPERATION", ((type == Operation.Buy) ? "B" : "S")},
                {"ACTION", "NEW_STOP_ORDER"},
                {"ACCOUNT", Account},
                {"SECCODE", SecCode},
                {"CLASSCODE", ClassCode},
                {"QUANTITY", quantity.ToString()},
                {"EXPIRY_DATE", expiry_date != null ? expiry_date.Value.ToString("yyyyMMdd") : (expiry_today ? "TODAY" : "GTC")}
            };

            // TakeProfit and TakeProfitAndStopLimit write the take price under STOPPRICE, the
            // latter moving the stop price to STOPPRICE2; WithLinkedLimitOrder sends its take
            // price as LINKED_ORDER_PRICE.
            switch (StopType)
            {
                case StopOrderType.StopLimit:
                    {
                        prams.Add("STOP_ORDER_KIND", "SIMPLE_STOP_ORDER");
                        prams.Add("PRICE", Normalize(price).ToString(provider));
                        prams.Add("STOPPRICE", Normalize(stopprice).ToString(provider));
                    }
                    break;
                case StopOrderType.TakeProfit:
                    {
                        prams.Add("STOP_ORDER_KIND", "TAKE_PROFIT_STOP_ORDER");
                        prams.Add("OFFSET", Normalize(offset).ToString(provider));
                        prams.Add("STOPPRICE", Normalize(takeprice).ToString(provider));
                        prams.Add("OFFSET_UNITS", offset_is_percent ? "PERCENTS" : "PRICE_UNITS");
                        prams.Add("SPREAD", Normalize(spread).ToString(provider));
                        prams.Add("SPREAD_UNITS", spread_is_percent ? "PERCENTS" : "PRICE_UNITS");
                    }
                    break;
                case StopOrderType.TakeProfitAndStopLimit:
                    {
                        prams.Add("STOP_ORDER_KIND", "TAKE_PROFIT_AND_STOP_LIMIT_ORDER");
                        prams.Add("OFFSET", Normalize(offset).ToString(provider));
                        prams.Add("OFFSET_UNITS", offset_is_percent ? "PERCENTS" : "PRICE_UNITS");
                        prams.Add("SPREAD", Normalize(spread).ToString(provider));
                        prams.Add("SPREAD_UNITS", spread_is_percent ? "PERCENTS" : "PRICE_UNITS");
                        prams.Add("PRICE", Normalize(price).ToString(provider));
                        prams.Add("STOPPRICE", Normalize(takeprice).ToString(provider));
                        prams.Add("STOPPRICE2", Normalize(stopprice).ToString(provider));                        
                    }
                    break;
                case StopOrderType.WithLinkedLimitOrder:
                    {
                        prams.Add("STOP_ORDER_KIND", "WITH_LINKED_LIMIT_ORDER");
                        prams.Add("PRICE", Normalize(price).ToString(provider));
                        prams.Add("STOPPRICE", Normalize(stopprice).ToString(provider));
                        prams.Add("LINKED_ORDER_PRICE", Normalize(takeprice).ToString(provider));
                        prams.Add("KILL_IF_LINKED_ORDER_PARTLY_FILLED", kill_if_linked_order_partly_filled ? "YES" : "NO");
                    }
                    break;
            }

            if (exch != ExchangeType.FORTS)
            {
                prams.Add("CLIENT_CODE", ClientCode);
            }

            // The reply is stored and announced before the stop order exists.
            addTransaction(new TransactionReply(prams, Owner, Info));
            StopOrder Order = new StopOrder(t_id, StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, expiry_date, kill_if_linked_order_partly_filled);

            // The linked limit goes at the take price with the stop's TransId and IsLinkedOrder
            // set, so it adds no reply of its own, and a later fill or kill of it reaches this
            // stop through CoOrderNum. If SendOrder rejects it, the stop is still created with
            // CoOrderNum 0.
            if (StopType == StopOrderType.WithLinkedLimitOrder)
            {
                IOrder neworder = SendOrder(Account, ClientCode, ClassCode, SecCode, type, takeprice, quantity, TransOwner.Strategy, string.Empty, Order.TransId, true);
                if (neworder != null)
                {
                    Order.SetCoOrderInfo(neworder.OrderNum, neworder.Price);
                }
            }

            // Added and announced as new; matching starts on the next timer pass, and the
            // transaction id is returned.
            StopOrders_List.Add(Order);

            OnStopOrderCall(Order, true);
            return t_id;
        }

        public static long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true)
        {
            return NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, null, kill_if_linked_order_partly_filled);
        }

        /// <summary>
        /// Passing an explicit date sets expiry_today false; the date alone decides expiry.
        /// </summary>
        public static long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true)
        {
            return NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, false, expiry_date, kill_if_linked_order_partly_filled);
        }

        public static long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true)
        {
            return NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, null, kill_if_linked_order_partly_filled);
        }

        public static long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true)
        {
            return NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, false, expiry_date, kill_if_linked_order_partly_filled);
        }

        public static long NewStopOrder(ISettings sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled = true)
        {
            // Offset and take spread are made positive and, when given in price units (units 0),
            // floored to the step: an offset of 0.37 with step 0.05 becomes 0.35. Units 1 mark
            // them as percent. StopExpire 1 means today only, 2 a date StopExpireDays ahead at
            // midnight, which expires on the first pass after that midnight, and any other value
            // one year.
            decimal offset = Math.Abs(sec_info.TakeOffset);
            decimal takespread = Math.Abs(sec_info.TakeSpread);
            decimal stopspread = Math.Abs(sec_info.StopSpread);
            ISecurityInfo SInfo = ConnectorHelper.Connector.getSecurityInfo(sec_info.ClassCode, sec_info.SecCode);
            if (SInfo != null && SInfo.StepPrice > 0)
            {
                //Если отступ или проскальзывание задано не в процентах, то округляем его до ближайшего шага цены
                if (sec_info.TakeOffsetUnits == 0)
                {
                    offset = Math.Floor(offset / SInfo.StepPrice) * SInfo.StepPrice;
                }
                if (sec_info.TakeSpreadUnits == 0)
                {
                    takespread = Math.Floor(takespread / SInfo.StepPrice) * SInfo.StepPrice;
                }
                if (sec_info.StopSpreadUnits == 0)
                {
                    stopspread = Math.Floor(stopspread / SInfo.StepPrice) * SInfo.StepPrice;
                }
            }
            return NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, quantity, offset, sec_info.TakeOffsetUnits == 1, takespread, sec_info.TakeSpreadUnits == 1, sec_info.StopExpire == 1, sec_info.StopExpire == 2 ? ConnectorHelper.Connector.ServerDateTime.Date.AddDays(sec_info.StopExpireDays) : null, kill_if_linked_order_partly_filled);
        }

        /// <summary>
        /// Mirrors KillOrder for stop orders: an earlier KILL_STOP_ORDER reply for the same stop is
        /// returned, an inactive or unknown stop only gets a reply, and killing a
        /// WithLinkedLimitOrder stop also kills its linked limit without a reply of its own.
        /// </summary>
        public static long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag)
        {
            int t_id = transId;

            TransactionReply tr = Transactions.SingleOrDefault(t => t.Action == "KILL_STOP_ORDER" && t.OrderNum == OrderNum && t.ClassCode == ClassCode && t.SecCode == SecCode && (t.Status == TransactionStatus.SentToQUIK || t.Status == TransactionStatus.ErrorConnection));
            if (tr != null)
            {
                return tr.TransID;
            }

            Dictionary<string, string> prams = new Dictionary<string, string>() {{"TRANS_ID", t_id.ToString()},{"CLASSCODE", ClassCode},
                {"SECCODE", SecCode},{"ACCOUNT", Account}, {"ACTION", "KILL_STOP_ORDER"}, {"STOP_ORDER_KEY", OrderNum.ToString()}};
            StopOrder ord = StopOrders_List.SingleOrDefault(a => a.ClassCode == ClassCode && a.SecCode == SecCode && a.OrderNum == OrderNum && a.State == OrderState.Active);
            if (ord != null)
            {
                prams.Add("CLIENT_CODE", ord.ClientCode);
            }

            addTransaction(new TransactionReply(prams, Owner, Reason, Tag));

            if (ord != null)
            {
                ord.State = OrderState.Killed;
                OnStopOrderCall(ord, false);

                //если стоп-заявка была с связанной лимиткой, то удаляем и ее
                if (ord.StopOrderType == StopOrderType.WithLinkedLimitOrder)
                {
                    KillLinkedOrderIfExists(ord);
                }
            }

            return t_id;
        }

        public static long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason)
        {
            return KillStopOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, null);
        }

        public static long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum)
        {
            return KillStopOrder(Account, ClassCode, SecCode, OrderNum, TransOwner.User, string.Empty);
        }

        public static long KillStopOrder(ISecInfo sec_info, long OrderNum, TransOwner Owner, string Reason)
        {
            return KillStopOrder(sec_info.Account, sec_info.ClassCode, sec_info.SecCode, OrderNum, Owner, Reason);
        }

        /// <summary>
        /// Iterates over copies from getActiveStopOrders; each active stop is killed by number as a
        /// user kill.
        /// </summary>
        public static void KillAllStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            IStopOrder[] orders = getActiveStopOrders(client_code, account, class_code, sec_code);
            if (orders != null)
            {
                foreach (StopOrder O in orders)
                {
                    KillStopOrder(O.Account, O.ClassCode, O.SecCode, O.OrderNum);
                }
            }
        }

        public static void KillAllStopOrders(ISecInfo sec_info)
        {
            KillAllStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        }

        /// <summary>
        /// Same as above, with the given owner and reason on each reply.
        /// </summary>
        public static void KillAllStopOrders(ISecInfo sec_info, TransOwner Owner, string Reason)
        {
            IStopOrder[] orders = getActiveStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
            if (orders != null)
            {
                foreach (StopOrder O in orders)
                {
                    KillStopOrder(O.Account, O.ClassCode, O.SecCode, O.OrderNum, Owner, Reason);
                }
            }
        }

        #endregion
        #endregion
    }
}
