/*
 * Runs one instrument's modules behind a single serial queue. Each settings event, terminal event,
 * algo-order change and timer tick becomes an Action that Post enqueues and that one thread-pool
 * worker drains, so module callbacks never overlap. Terminal handlers filter events on the
 * caller's thread before posting. The queued actions check Started again, because a Stop may run
 * in between. Start and Stop are queued too, driven by the static Settings_item.StatusChanged
 * event. Dispose unsubscribes and then queues a final Stop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IxriLia.Components.AlgoOrders;
using IxriLia.Components.Log;
using IxriLia.Connector;
using StrategyInterface;

namespace IxriLia.Modules
{
    /// <summary>
    /// Запускает модули инструмента в реальной торговле и в имитации (в тестере их запускает Tester).
    /// Модули работают, пока инструмент включен: включение вызывает OnStart, выключение - OnStop.
    /// Инструмент, включенный при загрузке настроек, ждет терминала в ConnectionError и
    /// включается, когда коннектор загрузил данные.
    /// События терминала по инструменту, таймер и изменения настроек передаются модулям по очереди
    /// в одном потоке, в порядке Schedule, RiskManagement, StopLoss, StrategyModule.
    /// </summary>
    public class ModulesManager : IDisposable
    {
        /// <summary>
        /// This is the tick period in milliseconds. Elapsed time is the tick count times this step,
        /// so the trade helper's once-per-second timer fires every 10 ticks.
        /// </summary>
        private const int TimerStep = 100;

        private readonly SettingsManager SM;
        private readonly ModuleDataHelper DHelper;
        private readonly ModuleTradeHelper THelper;
        /// <summary>
        /// The list is fixed at construction, and its order is the order in which Call invokes the
        /// modules.
        /// </summary>
        private readonly List<Module> Modules;

        public IModuleHelper Helper { get; }

        /// <summary>
        /// The settings are read through SM on every access rather than cached, so the filters use
        /// whatever copy SM holds at that moment.
        /// </summary>
        private ISettingsExtended Settings => SM.Settings;

        /// <summary>
        /// Модули запущены (меняется только в потоке очереди)
        /// </summary>
        private bool Started;
        private Timer ModulesTimer;
        /// <summary>
        /// Start resets this count and only the queued tick actions advance it, so it counts
        /// processed ticks rather than wall time.
        /// </summary>
        private long TimerTicks;
        /// <summary>
        /// Holds 1 while a tick action waits in the queue and 0 otherwise. The timer thread sets it
        /// and the queue worker clears it, both through Interlocked.
        /// </summary>
        private int TimerQueued;

        private readonly ConcurrentQueue<Action> Queue = new ConcurrentQueue<Action>();
        /// <summary>
        /// Holds 1 while a pool worker owns the queue. At most one ProcessQueue loop runs, because
        /// Post and ProcessQueue both claim the flag with CompareExchange from 0.
        /// </summary>
        private int QueueRunning;

        public ModulesManager(Settings_item S)
        {
            // SM is created first because both helpers and every module are built on it.
            SM = new SettingsManager(S);
            DHelper = new ModuleDataHelper(SM);
            ModuleHelper MHelper = new ModuleHelper(SM, DHelper);
            Helper = MHelper;
            THelper = new ModuleTradeHelper(SM, DHelper, MHelper);

            // Порядок модулей задает порядок вызовов, как в тестере
            Modules = new List<Module>()
            {
                new Schedule(SM, DHelper, THelper, MHelper),
                new RiskManagement(SM, DHelper, THelper, MHelper),
                new StopLoss(SM, DHelper, THelper, MHelper),
                new StrategyModule(SM, DHelper, THelper, MHelper),
            };
            foreach (var m in Modules)
            {
                // Log messages skip the queue and go straight to LogHelper, on whichever thread
                // the module raised them.
                m.LogMessage += Module_LogMessage;
            }

            // Обработчик SettingsManager подписан раньше, поэтому копия настроек уже обновлена
            Settings_item.StatusChanged += Settings_item_StatusChanged;
            SM.StatusChanged += SM_StatusChanged;
            SM.SettingsChanged += SM_SettingsChanged;
            SM.PropertyChanged += SM_PropertyChanged;
            SM.ControlValueChanged += SM_ControlValueChanged;

            // These events are static and shared by all instruments. That is why each handler
            // filters before posting and why Dispose must remove every subscription.
            ConnectorHelper.Connector.OnOrder += Connector_OnOrder;
            ConnectorHelper.Connector.OnStopOrder += Connector_OnStopOrder;
            ConnectorHelper.Connector.OnTrade += Connector_OnTrade;
            ConnectorHelper.Connector.OnTransReply += Connector_OnTransReply;
            ConnectorHelper.Connector.OnPositionChanged += Connector_OnPositionChanged;
            ConnectorHelper.Connector.OnQuote += Connector_OnQuote;
            ConnectorHelper.Connector.OnPrice += Connector_OnPrice;
            ConnectorHelper.Connector.CompleteAdding += Connector_CompleteAdding;
            AlgoOrdersHelper.OnAlgoOrder += AlgoOrdersHelper_OnAlgoOrder;
        }

        /// <summary>
        /// Возвращает модуль заданного типа
        /// </summary>
        public T GetModule<T>() where T : Module
        {
            // Returns null when no module matches. For the base type Module it returns the first
            // module in list order, Schedule.
            return Modules.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Применяет сохраненные настройки инструмента
        /// </summary>
        public void ApplySettings()
        {
            SM.ApplySettings();
        }

        /// <summary>
        /// Сообщает модулям о нажатии кнопки стратегии
        /// </summary>
        public void OnControlValueChanged(string controlName)
        {
            SM.OnControlValueChanged(controlName);
        }

        #region Очередь вызовов
        /// <summary>
        /// Ставит вызов в очередь. Вызовы выполняются по одному в потоке из пула, так что модули
        /// не вызываются одновременно, а изменение статуса из модуля не ждет потока окна.
        /// </summary>
        private void Post(Action action)
        {
            // The action is enqueued before the flag is claimed, so a worker that is just
            // finishing still sees it on its final IsEmpty check.
            Queue.Enqueue(action);
            if (Interlocked.CompareExchange(ref QueueRunning, 1, 0) == 0)
            {
                // Only the caller that flips QueueRunning from 0 to 1 starts a worker. Concurrent
                // posts see 1 and rely on the worker that is already running.
                ThreadPool.QueueUserWorkItem(a => ProcessQueue());
            }
        }

        /// <summary>
        /// Drains the queue, releases the flag, and claims it again if items arrived in the
        /// meantime. For example, an item enqueued after the last TryDequeue but before the
        /// Exchange finds the flag at 1, so its Post starts no worker; this loop then takes the
        /// item after the reset. If that Post's CompareExchange wins right after the reset, its new
        /// worker drains the queue and this loop exits.
        /// </summary>
        private void ProcessQueue()
        {
            do
            {
                Action action;
                while (Queue.TryDequeue(out action))
                {
                    action();
                }
                Interlocked.Exchange(ref QueueRunning, 0);
            }
            while (!Queue.IsEmpty && Interlocked.CompareExchange(ref QueueRunning, 1, 0) == 0);
        }

        /// <summary>
        /// Вызывает обработчик у каждого не выключенного модуля; ошибка одного модуля не мешает
        /// остальным
        /// </summary>
        private void Call(string callback, Action<Module> action)
        {
            // Events that arrive while the modules are stopped, including status and settings
            // changes, are dropped here rather than kept for later.
            if (!Started)
            {
                return;
            }
            // Module state is checked on every call. A module disabled at runtime stops receiving
            // callbacks at once, while the others keep receiving them.
            foreach (var module in Modules.Where(a => a.State != ModuleState.Disabled))
            {
                try
                {
                    action(module);
                }
                catch (Exception e)
                {
                    // Each failure is logged twice: to the instrument log with the exception icon,
                    // and to the warning log together with the exception object.
                    LogHelper.Add(EventType.System, Settings, $"В модуле {module.Name}.{callback}(), произошла ошибка: {e.GetType()},{e.Message}", LogIcon.Exception);
                    LogHelper.WarnException($"В модуле {module.Name}.{callback}(), произошла ошибка: {e.GetType()},{e.Message}", e, Settings);
                }
            }
        }
        #endregion Очередь вызовов

        #region Запуск и останов
        private void Start()
        {
            if (Started)
            {
                return;
            }
            // Started is set before the modules are called, because Call does nothing while it is
            // false.
            Started = true;
            TimerTicks = 0;
            // The helpers start before the modules and stop after them, so module OnStart and
            // OnStop run while the helpers are active.
            DHelper.OnStart();
            THelper.OnStart();
            Call("OnStart", m => m.OnStart());
            // The timer is created last and first fires one step later. Its ticks pass through the
            // queue, so none can reach a module before OnStart has finished.
            ModulesTimer = new Timer(ModulesTimer_Tick, null, TimerStep, TimerStep);
        }

        private void Stop()
        {
            if (!Started)
            {
                return;
            }
            // The timer goes first so that no new ticks are queued. A tick already in the queue
            // sees Started false and returns.
            ModulesTimer?.Dispose();
            ModulesTimer = null;
            // This call must come before Started is cleared, or Call would skip OnStop.
            Call("OnStop", m => m.OnStop());
            Started = false;
            THelper.OnStop();
            DHelper.OnStop();
        }

        private void ModulesTimer_Tick(object state)
        {
            // Пока предыдущий тик не обработан, новый в очередь не ставится
            if (Interlocked.CompareExchange(ref TimerQueued, 1, 0) != 0)
            {
                return;
            }
            Post(() =>
            {
                // The flag is cleared at the start of processing, so a tick that fires during this
                // work can queue the next one.
                Interlocked.Exchange(ref TimerQueued, 0);
                if (!Started)
                {
                    return;
                }
                // Example: the 10th processed tick gives elapsed = 1000, so the trade helper's
                // OnTimer runs. A module with OnTimerPeriod 500 gets OnTimer on ticks 5, 10, 15
                // and so on. Skipped ticks never increment the counter, so under load elapsed
                // falls behind real time.
                long elapsed = ++TimerTicks * TimerStep;
                if (elapsed % 1000 == 0)
                {
                    THelper.OnTimer();
                }
                Call("OnTimer", m =>
                {
                    if (elapsed % m.OnTimerPeriod == 0)
                    {
                        m.OnTimer();
                    }
                });
            });
        }
        #endregion Запуск и останов

        #region События настроек
        private void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            // The event is static and fires for every instrument, so only this instrument's id is
            // handled.
            if (e.Id != SM.Original.id)
            {
                return;
            }
            // A change to Disabled stops the modules, and a change out of Disabled or
            // ConnectionError starts them. Changes between any other statuses leave the running
            // state as it is.
            if (e.NewStatus == SecurityStatus.Disabled)
            {
                Post(Stop);
            }
            else if (e.OldStatus == SecurityStatus.Disabled || e.OldStatus == SecurityStatus.ConnectionError)
            {
                Post(Start);
            }
        }

        private void SM_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            Post(() => Call("OnStatusChanged", m => m.OnStatusChanged(e.OldStatus, e.NewStatus)));
        }

        private void SM_SettingsChanged(object sender, EventArgs e)
        {
            Post(() => Call("OnSettingsChanged", m => m.OnSettingsChanged()));
        }

        private void SM_PropertyChanged(object sender, SettingsPropertyChangedEventArgs e)
        {
            Post(() => Call("OnSettingsPropertyChanged", m => m.OnSettingsPropertyChanged(e.PropertyName, e.IsExtended)));
        }

        private void SM_ControlValueChanged(object sender, ControlValueChangedEventArgs e)
        {
            Post(() => Call("OnControlValueChanged", m => m.OnControlValueChanged(e.ControlName)));
        }

        private void Module_LogMessage(object sender, ModuleLogMessageEventArgs e)
        {
            LogHelper.Add(e.MType, Settings, e.Message, e.Icon);
        }
        #endregion События настроек

        #region События терминала
        /// <summary>
        /// Событие относится к инструменту: совпадают счет, класс и бумага, а код клиента - везде,
        /// кроме FORTS
        /// </summary>
        private bool IsOwn(string account, string clientCode, string classCode, string secCode)
        {
            var S = Settings;
            // Example: on FORTS, an event with a different client code but the same account, class
            // and security counts as own. On any other exchange the same event is rejected.
            return S.Account == account && S.ClassCode == classCode && S.SecCode == secCode &&
                (S.Exchange == ExchangeType.FORTS || S.ClientCode == clientCode);
        }

        private void Connector_OnOrder(IOrder order, bool is_new)
        {
            // is_new is not used, so new and updated orders take the same path.
            if (!IsOwn(order.Account, order.ClientCode, order.ClassCode, order.SecCode)) return;
            Post(() =>
            {
                // Started is checked again inside the action, because a queued Stop can run
                // between posting and execution.
                if (!Started) return;
                THelper.OnOrder(order);
                Call("OnOrder", m => m.OnOrder(order));
            });
        }

        private void Connector_OnStopOrder(IStopOrder stop_order, bool is_new)
        {
            if (!IsOwn(stop_order.Account, stop_order.ClientCode, stop_order.ClassCode, stop_order.SecCode)) return;
            Post(() =>
            {
                if (!Started) return;
                THelper.OnStopOrder(stop_order);
                Call("OnStopOrder", m => m.OnStopOrder(stop_order));
            });
        }

        private void Connector_OnTrade(ITrade trade)
        {
            if (!IsOwn(trade.Account, trade.ClientCode, trade.ClassCode, trade.SecCode)) return;
            Post(() =>
            {
                if (!Started) return;
                THelper.OnTrade(trade);
                Call("OnTrade", m => m.OnTrade(trade));
            });
        }

        private void Connector_OnTransReply(ITransactionReply trans_info)
        {
            if (!IsOwn(trans_info.Account, trans_info.ClientCode, trans_info.ClassCode, trans_info.SecCode)) return;
            Post(() =>
            {
                if (!Started) return;
                THelper.OnTransReply(trans_info);
                Call("OnTransReply", m => m.OnTransReply(trans_info));
            });
        }

        private void Connector_OnPositionChanged(IPositionInfo pos)
        {
            if (!IsOwn(pos.Account, pos.ClientCode, pos.ClassCode, pos.SecCode)) return;
            Post(() =>
            {
                if (!Started) return;
                // Positions go to the data helper rather than the trade helper before they reach
                // the modules.
                DHelper.OnPositionChanged(pos);
                Call("OnPositionChanged", m => m.OnPositionChanged(pos));
            });
        }

        private void Connector_OnQuote(IQuoteL2 quotes)
        {
            // Market data is matched by class and security only, not by account or client code.
            // Call takes care of the stopped case.
            if (Settings.ClassCode != quotes.ClassCode || Settings.SecCode != quotes.SecCode) return;
            Post(() => Call("OnQuote", m => m.OnQuote(quotes)));
        }

        private void Connector_OnPrice(ILastPriceInfo price)
        {
            if (Settings.ClassCode != price.ClassCode || Settings.SecCode != price.SecCode) return;
            Post(() => Call("OnPrice", m => m.OnPrice(price)));
        }

        private void Connector_CompleteAdding()
        {
            // Статус ConnectionError ставит только SettingsHelper.LoadSettings
            if (SM.Original.Status == SecurityStatus.ConnectionError)
            {
                // This runs directly on the connector's thread, not through the queue.
                SettingsHelper.ChangeSecurityStatus(SM.Original, SecurityStatus.Active);
            }
        }

        private void AlgoOrdersHelper_OnAlgoOrder(object sender, AlgoOrderChangedEventArgs e)
        {
            // Unlike in IsOwn, the client code is compared here even on FORTS.
            var S = Settings;
            // Алго-заявки сравниваются и по коду клиента, как в GUIData
            if (e.Order.Account != S.Account || e.Order.ClientCode != S.ClientCode || e.Order.ClassCode != S.ClassCode || e.Order.SecCode != S.SecCode) return;
            Post(() => Call("OnAlgoOrder", m => m.OnAlgoOrder(e.Order, e.ChangedType)));
        }
        #endregion События терминала

        public void Dispose()
        {
            // Unsubscribing first ensures that no new work is posted once disposal begins.
            Settings_item.StatusChanged -= Settings_item_StatusChanged;
            SM.StatusChanged -= SM_StatusChanged;
            SM.SettingsChanged -= SM_SettingsChanged;
            SM.PropertyChanged -= SM_PropertyChanged;
            SM.ControlValueChanged -= SM_ControlValueChanged;

            ConnectorHelper.Connector.OnOrder -= Connector_OnOrder;
            ConnectorHelper.Connector.OnStopOrder -= Connector_OnStopOrder;
            ConnectorHelper.Connector.OnTrade -= Connector_OnTrade;
            ConnectorHelper.Connector.OnTransReply -= Connector_OnTransReply;
            ConnectorHelper.Connector.OnPositionChanged -= Connector_OnPositionChanged;
            ConnectorHelper.Connector.OnQuote -= Connector_OnQuote;
            ConnectorHelper.Connector.OnPrice -= Connector_OnPrice;
            ConnectorHelper.Connector.CompleteAdding -= Connector_CompleteAdding;
            AlgoOrdersHelper.OnAlgoOrder -= AlgoOrdersHelper_OnAlgoOrder;

            // Stop is queued behind any pending actions, and Dispose returns without waiting for
            // it.
            Post(Stop);
        }
    }
}
