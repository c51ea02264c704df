/*
 * Runs one trading strategy for one security and turns its signals into exchange orders. OnStart
 * creates the strategy, wires its helpers and resolves the price-chart control; after that, market
 * and order events are forwarded to the strategy while the security status allows it. Signals
 * pushed through SetSignal or ShowSignal pass through ProcessSignal, which normalises, inverts,
 * merges and filters them, stores the result in LastSignal and updates BlockDeal. TradeAction then
 * runs Trade_Action's chain of setting checks before OpenLong, OpenShort, CloseLong or CloseShort
 * sends an order through SendOrderControl. OnTimer repeats TradeAction and periodically runs
 * CheckActiveOrders, which cancels expired orders and orders that contradict the signal.
 * LastSignal, BlockDeal, LastSignal_Type, LastOpenOrderId and the signal timestamps are shared by
 * all these paths, and changes to the first two raise the static OnSignalChanged event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using IxriLia.Components.Log;
using IxriLia.Connector;
using IxriLia.Strategy;
using IxriLia.Properties;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace IxriLia.Modules
{
    /// <summary>
    /// Each OnSignalChanged event carries Settings.id, so subscribers to the static event can tell
    /// which instance and security it came from.
    /// </summary>
    public class StrategyModule : Module
    {
        /// <summary>
        /// Direction in which new openings are refused. OnPositionChanged sets it to the side of
        /// any open position, and ProcessSignal clears it on a closing or opposite signal. Empty
        /// means nothing is blocked. Write it through the BlockDeal property so that listeners are
        /// notified.
        /// </summary>
        private StrategyInterface.OpenSignal _BlockDeal = StrategyInterface.OpenSignal.Empty;
        /// <summary>
        /// The event is static, so one subscription receives events from every instance. It is
        /// raised by the LastSignal and BlockDeal setters and by OnPositionChanged whenever the
        /// position is flat.
        /// </summary>
        public static event EventHandler<SignalChangedEventArgs> OnSignalChanged;

        /// <summary>
        /// TradeAction logs Blocked and CloseBlocked results once per distinct message and logs
        /// Error results on each call. Success is never logged.
        /// </summary>
        enum TradeActionStatus
        {
            Success,        // Успех
            Error,          // Ошибка
            Blocked,        // Блокировка по причине не соотвествия открытия сделки торговым настройкам
            CloseBlocked    // Закрытие позиции по причине не соотвествия торговым настройкам
        }

        // Внутренний класс описывает результат выполнения торгового действия стратегии
        private class TradeActionResult
        {
            /// <summary>
            /// TradeAction uses Status to choose between "открыта" and "закрыта" in the block
            /// message it logs.
            /// </summary>
            public TradeActionStatus Status { get; }
            public string Info { get; }
            public TradeActionResult(TradeActionStatus Status, string Info)
            {
                this.Status = Status;
                this.Info = Info;
            }
            /// <summary>
            /// Leaves Info empty. TradeAction does not log a block whose Info is empty, so results
            /// built here block silently.
            /// </summary>
            public TradeActionResult(TradeActionStatus Status)
                : this(Status, string.Empty)
            {

            }
        }

        /// <summary>
        /// Set only in the constructor, to "Strategy".
        /// </summary>
        public override string Name { get; }

        /// <summary>
        /// Includes NoActiveSession, so order, trade and limit events still reach the strategy
        /// while there is no trading session.
        /// </summary>
        private bool isActive
        {
            get
            {
                return (Settings.Status == SecurityStatus.Active ||
                    Settings.Status == SecurityStatus.Error ||
                    Settings.Status == SecurityStatus.NoActiveSession);
            }
        }

        /// <summary>
        /// Leaves out NoActiveSession. This stricter test gates timer, price, quote and
        /// trade-action work. Any status that passes it also passes isActive.
        /// </summary>
        private bool isActiveSession
        {
            get
            {
                return (Settings.Status == SecurityStatus.Active ||
                    Settings.Status == SecurityStatus.Error);
            }
        }

        /// <summary>
        /// Null before OnStart, after a failed creation and after DropInstance. Every forwarding
        /// method checks for null first.
        /// </summary>
        private StrategyInterface.IStrategy Strategy;             // Объект стратегии

        #region Общие данные состояния стратегии

        /// <summary>
        /// Only the field initialiser and Reset write this field directly. Everything else goes
        /// through the LastSignal property so that UpdateLastOpenSignal and OnSignalChanged run.
        /// </summary>
        private StrategyInterface.StrategySignal _LastSignal = new StrategyInterface.StrategySignal( // Последний полученный сигнал
                StrategyInterface.OpenSignal.Empty, StrategyInterface.CloseSignal.None);
        /// <summary>
        /// MinValue means no signal has been recorded. Adding the confirmation seconds to MinValue
        /// still gives a past time, so the confirmation wait passes at once.
        /// </summary>
        private DateTime OpenSignalTime = DateTime.MinValue;                  // Время последнего сигнала на открытие
        private DateTime CloseLongSignalTime = DateTime.MinValue;             // Время последнего сигнала на закрытие длинной позиции
        private DateTime CloseShortSignalTime = DateTime.MinValue;            // Время последнего сигнала на закрытие короткой позиции
        /// <summary>
        /// Stays null when there is no ModulesManager or it has no RiskManagement module.
        /// TradeAction then skips the loss-limit check.
        /// </summary>
        private RiskManagement RiskModule;                                    // Модуль управления рисками
        /// <summary>
        /// Runs from 1 to 999 and then wraps to 0. It sets how often OnTimer calls the strategy's
        /// own timer and CheckActiveOrders.
        /// </summary>
        private int step;                                                     // Внупренний счетчик
        /// <summary>
        /// Stays empty for BuyAndHold, EmptyStrategy, and CustomStrategy with config id 0. The open
        /// and close methods still pass it to Settings.getControlValue.
        /// </summary>
        private string PriceInd_ControlID = string.Empty;                     // ИД контрола с выбором графика цены

        #endregion

        /// <summary>
        /// The four helpers are handed to the base class, which exposes them as SM, Data, Trade and
        /// Helper. The 250 sets the tick period, and OnTimer divides that rate further.
        /// </summary>
        public StrategyModule(SettingsManager SM, IModuleDataHelper Data,
            IModuleTradeHelper Trade, IModuleHelper Helper) :
            base(SM, Data, Trade, Helper)
        {
            Name = "Strategy";
            SetTimerPeriod(250);
        }

        #region Методы управления состояниями

        /// <summary>
        /// Writes _LastSignal directly, so no OnSignalChanged event fires and UpdateLastOpenSignal
        /// does not run. LastSignal_Type, LastOpenOrderId and BlockDeal keep their values.
        /// OnStatusChanged calls this when the status returns to Active from Error or
        /// NoActiveSession.
        /// </summary>
        private void Reset()
        {
            OpenSignalTime = DateTime.MinValue;
            CloseLongSignalTime = DateTime.MinValue;
            CloseShortSignalTime = DateTime.MinValue;
            _LastSignal = new StrategyInterface.StrategySignal(
                StrategyInterface.OpenSignal.Empty, StrategyInterface.CloseSignal.None);
        }

        /// <summary>
        /// Steps in order: look up the risk module, create the strategy, check for a price-chart
        /// control, log the mode, wire the helpers and start the strategy, push the current
        /// position, then mark the status Active. Each failure exits before the strategy is started
        /// or the status is touched.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            if (Settings.ModulesManager != null)
            {
                RiskModule = Settings.ModulesManager.GetModule<RiskManagement>();
            }

            // Создать экземпляр стретегии
            Strategy = CreateInstance();
            // Null when no strategy matches Settings.StrategyName, or when its factory returns
            // null.
            if (Strategy == null)
            {
                ErrorMessage("Не удалось создать экземпляр стратегии.");
                // ErrorMessage has just set State to Error and the status to Error. This overrides
                // State with FatalError, which ClearError does not undo.
                State = ModuleState.FatalError;
                return;
            }

            // BuyAndHold and EmptyStrategy skip the price-control lookup entirely. CustomStrategy
            // skips it only when CustomStrategyConfigId is 0.
            if (!(Strategy is IxriLia.Strategy.BuyAndHold) && !(Strategy is IxriLia.Strategy.EmptyStrategy))
            {
                // Получить идентификатор контрола с выбором графика цены
                if (!(Strategy is IxriLia.Strategy.CustomStrategy &&
                    SM.Settings.CustomStrategyConfigId == 0))
                {
                    // Returns the key of the first control of price-chart type, or an empty string
                    // when none exists.
                    PriceInd_ControlID = GetPriceIndicatorControlName();
                    if (PriceInd_ControlID == string.Empty)
                    {
                        ErrorMessage("Для корректной работы стратегия должна содержать контрол с идентификатором графика цены.");
                        State = ModuleState.FatalError;
                        return;
                    }
                }
            }

            Message("Начало работы (" + (Settings.Mode == StrategyInterface.TradeMode.Real ?
                "реальные торги" : "имитация") + ")", LogIcon.GreenCircle);

            // The helpers are assigned before Strategy.OnStart, so the strategy's start code can
            // already use Data, Trade, Log and Helper.
            if (Strategy != null)
            {
                Strategy.Settings = Settings;
                Strategy.Data = new StrategyDataHelper(SM, Data);
                Strategy.Trade = new StrategyTradeHelper(SM, this, Trade);
                Strategy.Log = new Logger(this);
                Strategy.Helper = new IxriLia.Strategy.Helper(SM, Strategy.Data, Strategy.Trade, Helper);
                Strategy.OnStart();
            }

            // Feeding the current position through OnPositionChanged sets BlockDeal to the side of
            // any position already held at start. The block stays after that position goes flat,
            // so a re-entry in the same direction is refused until ProcessSignal sees a closing or
            // opposite signal, or TradeBlockingDisable clears it.
            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();
            OnPositionChanged(PosInfo);

            // Skipped when the status is already Active.
            if (Settings.Status != SecurityStatus.Active)
            {
                ChangeSecurityStatus(SecurityStatus.Active);
            }
        }

        /// <summary>
        /// The LastSignal and BlockDeal setters raise OnSignalChanged, so listeners see the cleared
        /// state. LastSignal_Type and LastOpenOrderId are reset after LastSignal because its setter
        /// runs UpdateLastOpenSignal, which may change both. The strategy is stopped before
        /// DropInstance releases it, and base.OnStop runs last.
        /// </summary>
        public override void OnStop()
        {
            RiskModule = null;
            LastSignal = default(StrategyInterface.StrategySignal);
            LastSignal_Type = LastOpenSignal.First;
            LastOpenOrderId = 0;
            BlockDeal = StrategyInterface.OpenSignal.Empty;
            ClearError();

            if (Strategy != null)
            {
                Strategy.OnStop();
            }

            if (Settings.Mode == StrategyInterface.TradeMode.Real)
            {
                Message("Завершение работы", LogIcon.GrayCircle);
            }
            else if (Settings.Mode == StrategyInterface.TradeMode.Emulator)
            {
                // No result is logged when the emulator has no trade result for these settings.
                TradeEmulator.TradeResult TR = TradeEmulator.getLastTradeResult(Settings);
                if (TR != null)
                {
                    Message(string.Format("Завершение работы (имитация) Результат в валюте: {0:F2}",
                        TR.FinancialResults), LogIcon.GrayCircle);
                }
            }
            else if (Settings.Mode == StrategyInterface.TradeMode.Tester)
            {
                // In Tester mode any position left open is flattened with an opposite order at the
                // market price. For example, a quantity of -3 sends a Buy of 3 at
                // CalculateMarketPrice(Buy).
                StrategyInterface.IPositionInfo PosInfo = Data.getPosition();
                if (PosInfo.Quantity != 0)
                {
                    StrategyInterface.Operation operation = PosInfo.Quantity > 0 ?
                        StrategyInterface.Operation.Sell : StrategyInterface.Operation.Buy;
                    Trade.SendOrder(StrategyInterface.TransOwner.Strategy, operation,
                            Helper.CalculateMarketPrice(operation), Math.Abs(PosInfo.Quantity),
                            "Окончание тестирования. Закрытие позиции.");
                }

                decimal res = Helper.GetTesterAllTimeSecurityFinancialResult();
                Message(string.Format("Завершение работы (имитация) Результат в валюте: {0:F2}",
                    res), LogIcon.GrayCircle);
            }

            // Clears the Strategy field and disposes the instance when it implements IDisposable.
            DropInstance();

            base.OnStop();
        }

        #endregion

        #region Обработка событий

        /// <summary>
        /// Because isActiveSession implies isActive, only isActiveSession decides here. TradeAction
        /// runs on every tick, so a stored signal is retried until it is carried out.
        /// </summary>
        public override void OnTimer()
        {
            if (isActive == false || isActiveSession == false)
                return;

            // Ограничение количества вызовов события таймера стратегии
            step++;
            // 1000 is a multiple of 4, so the every-fourth-tick rhythm survives the wrap: the last
            // firing before the wrap is at 996, and the next is at 0.
            if (step == 1000)
                step = 0;

            // Outside Tester mode the strategy timer and the order check run on every fourth tick.
            // In Tester mode they run on every tick.
            if (Strategy != null && (step % 4 == 0 || Settings.Mode == StrategyInterface.TradeMode.Tester))
            {
                Strategy.OnTimer();
            }

            if (step % 4 == 0 || Settings.Mode == StrategyInterface.TradeMode.Tester)
            {
                // Проверка активных заявок. Отзыв несоответствующих сигналу стратегии
                CheckActiveOrders();
            }

            TradeAction();
        }

        public override void OnPrice(StrategyInterface.ILastPriceInfo price)
        {
            if (isActive == false || isActiveSession == false)
                return;

            if (Strategy != null)
            {
                // Only the LastPrice value of the price record is passed to the strategy.
                Strategy.OnPrice(price.LastPrice);
            }
        }

        public override void OnQuote(StrategyInterface.IQuoteL2 quotes)
        {
            if (isActive == false || isActiveSession == false)
                return;

            if (Strategy != null)
            {
                Strategy.OnQuote(quotes);
            }
        }

        /// <summary>
        /// Runs for any status, but the strategy is notified only while isActive holds. A non-zero
        /// quantity sets BlockDeal to that side, and the setter raises the event only when the
        /// value changes. A flat position leaves BlockDeal unchanged but always raises the event,
        /// so listeners refresh.
        /// </summary>
        public override void OnPositionChanged(StrategyInterface.IPositionInfo pos)
        {
            if (isActive && Strategy != null)
            {
                Strategy.OnPositionChanged(pos);
            }

            if (pos.Quantity != 0)
            {
                BlockDeal = pos.Quantity > 0 ? StrategyInterface.OpenSignal.Buy :
                    StrategyInterface.OpenSignal.Sell;
            }
            else
            {
                OnSignalChanged?.Invoke(this, new SignalChangedEventArgs(Settings.id, LastSignal, BlockDeal));
            }
        }

        /// <summary>
        /// Strategy is null when OnStart failed to create it; the settings are then not passed on.
        /// </summary>
        public override void OnSettingsChanged()
        {
            // Nothing is forwarded or logged while the security is Disabled.
            if (Settings.Status == SecurityStatus.Disabled)
                return;

            if (Strategy != null)
                Strategy.Settings = Settings;
            Message("Параметры торговли обновлены", LogIcon.Tick);
        }

        public override void OnSettingsPropertyChanged(string propertyName, bool isExtended)
        {
            // Extended properties are never forwarded to the strategy.
            if (isActive == false || isExtended)
                return;

            // Заносим информацию об изменении параметра в стратегию
            if (Strategy != null)
            {
                Strategy.OnSettingsChanged(propertyName);
            }
        }

        /// <summary>
        /// This handler and the trade, order, algo-order, stop-order, reply, depo-limit and
        /// futures-holding handlers below check only isActive. They keep forwarding during
        /// NoActiveSession, unlike OnPrice and OnQuote.
        /// </summary>
        public override void OnControlValueChanged(string controlName)
        {
            if (isActive == false)
                return;

            if (Strategy != null)
            {
                Strategy.OnControlValueChanged(controlName);
            }
        }

        public override void OnTrade(StrategyInterface.ITrade trade)
        {
            if (isActive == false)
                return;

            if (Strategy != null)
            {
                Strategy.OnTrade(trade);
            }
        }

        public override void OnOrder(StrategyInterface.IOrder order)
        {
            if (isActive == false)
                return;

            if (Strategy != null)
            {
                Strategy.OnOrder(order);
            }
        }

        public override void OnAlgoOrder(StrategyInterface.IAlgoOrder Order,
            StrategyInterface.AlgoOrderChangedType ChangedType)
        {
            if (isActive == false)
                return;

            if (Strategy != null)
            {
                Strategy.OnAlgoOrder(Order, ChangedType);
            }
        }

        public override void OnStopOrder(StrategyInterface.IStopOrder stop_order)
        {
            if (isActive == false)
                return;

            if (Strategy != null)
            {
                Strategy.OnStopOrder(stop_order);
            }
        }

        public override void OnTransReply(StrategyInterface.ITransactionReply trans_info)
        {
            if (isActive == false)
                return;

            if (Strategy != null)
            {
                Strategy.OnTransReply(trans_info);
            }
        }

        public override void OnDepoLimit(StrategyInterface.IDepoLimit depolimit)
        {
            if (isActive == false)
                return;

            if (Strategy != null)
            {
                Strategy.OnDepoLimit(depolimit);
            }
        }

        public override void OnFuturesClientHolding(StrategyInterface.IFuturesClientHolding fch)
        {
            if (isActive == false)
                return;

            if (Strategy != null)
            {
                Strategy.OnFuturesClientHolding(fch);
            }
        }

        /// <summary>
        /// Returning to Active from Error or NoActiveSession resets the timestamps and the stored
        /// signal without an event. Disabled, Error, NoActiveSession and StoppedByRiskManagement
        /// clear LastSignal through the property, which raises OnSignalChanged and runs
        /// UpdateLastOpenSignal.
        /// </summary>
        public override void OnStatusChanged(SecurityStatus old_status, SecurityStatus new_status)
        {
            switch (new_status)
            {
                case SecurityStatus.Active:
                    if (old_status == SecurityStatus.Error || old_status == SecurityStatus.NoActiveSession)
                        Reset();
                    break;

                case SecurityStatus.Disabled:
                    LastSignal = new StrategyInterface.StrategySignal(StrategyInterface.OpenSignal.Empty,
                        StrategyInterface.CloseSignal.None);
                    break;

                case SecurityStatus.Error:
                    LastSignal = new StrategyInterface.StrategySignal(StrategyInterface.OpenSignal.Empty,
                        StrategyInterface.CloseSignal.None);
                    break;
            }

            if (new_status == SecurityStatus.NoActiveSession)
            {
                // Clearing the dedupe key makes the next block message log again after the session
                // comes back.
                LastMessage = string.Empty;
            }

            if (new_status == SecurityStatus.NoActiveSession || new_status == SecurityStatus.StoppedByRiskManagement)
            {
                LastSignal = new StrategyInterface.StrategySignal(StrategyInterface.OpenSignal.Empty,
                    StrategyInterface.CloseSignal.None);
            }
        }

        #endregion

        /// <summary>
        /// Returned as Info of the CloseBlocked result that Trade_Action gives while AllowAction is
        /// false. SetSignal clears it and ShowSignal sets it.
        /// </summary>
        string BlockingReason = String.Empty;

        /// <summary>
        /// Lets trading act on the signal. AllowAction becomes true and stays true until a
        /// ShowSignal call.
        /// </summary>
        public void SetSignal(StrategyInterface.StrategySignal signal)
        {
            BlockingReason = String.Empty;
            ProcessSignal(signal, true);
        }

        /// <summary>
        /// Records and logs the signal exactly like SetSignal, but turns AllowAction off. Until the
        /// next SetSignal, every trade action returns CloseBlocked with this reason.
        /// </summary>
        public void ShowSignal(StrategyInterface.StrategySignal signal, string reason)
        {
            BlockingReason = reason;
            ProcessSignal(signal, false);
        }

        /// <summary>
        /// First means no opening signal has been seen since start. Long and Short record the
        /// direction of that first opening. Second means a later signal has arrived. Only OnStop
        /// sets the value back to First.
        /// </summary>
        enum LastOpenSignal
        {
            Long,
            Short,
            First,
            Second
        }

        /// <summary>
        /// Holds the last logged block as "{Open}_{Close}_{Info}", so an identical block is logged
        /// only once. It is cleared when the signal changes or the session is lost.
        /// </summary>
        private string LastMessage = string.Empty;
        private LastOpenSignal LastSignal_Type = LastOpenSignal.First;

        /// <summary>
        /// Обработка сигналов таргет-схемы
        /// </summary>
        /// <param name="signal">Сигнал</param>
        /// <param name="allow_action">Разрешение на совершение сделок по сигналу</param>
        private void ProcessSignal(StrategyInterface.StrategySignal signal, bool allow_action)
        {
            // Because isActiveSession implies isActive, this returns only when isActive is false.
            // During NoActiveSession signals are still recorded, but TradeAction does nothing.
            if (!isActive && !isActiveSession)
                return;

            if (AllowAction != allow_action)
            {
                AllowAction = allow_action;
            }

            // A signal that opens a side and also closes that same side is contradictory. The
            // opening part is dropped and the close part is kept, for example (Buy, Both) becomes
            // (Empty, Both).
            if (signal.Open == StrategyInterface.OpenSignal.Buy && (
                    signal.Close == StrategyInterface.CloseSignal.Both ||
                    signal.Close == StrategyInterface.CloseSignal.Long)
                ||
                signal.Open == StrategyInterface.OpenSignal.Sell && (
                    signal.Close == StrategyInterface.CloseSignal.Both ||
                    signal.Close == StrategyInterface.CloseSignal.Short))
            {
                signal = new StrategyInterface.StrategySignal(
                    StrategyInterface.OpenSignal.Empty, signal.Close);
            }

            // При включённой опции сигнал от инвертирован
            if (Settings.SignalInversion)
                signal = InverseSignal(signal);

            if (Settings.CloseByOpenSignal)
            {
                // Adds to the close part the side opposite the opening. For example, (Buy, None)
                // becomes (Buy, Short) and (Sell, Short) becomes (Sell, Both).
                signal = new StrategyInterface.StrategySignal(signal.Open, OpenSignalToCloseSignal(signal));
            }

            // Tester-only filter: PosType 2 drops Close Long and Open Buy, and PosType 1 drops
            // Close Short and Open Sell. The remaining part of the signal is kept.
            if (Settings.Mode == StrategyInterface.TradeMode.Tester)
            {
                if (signal.Close == StrategyInterface.CloseSignal.Long && Settings.PosType == 2)
                {  // Сигнал Long заблокирован
                    signal = new StrategyInterface.StrategySignal(signal.Open,
                        StrategyInterface.CloseSignal.None);
                }
                else if (signal.Close == StrategyInterface.CloseSignal.Short && Settings.PosType == 1)
                { // Сигнал Short заблокирован
                    signal = new StrategyInterface.StrategySignal(signal.Open,
                        StrategyInterface.CloseSignal.None);
                }

                if (signal.Open == StrategyInterface.OpenSignal.Buy && Settings.PosType == 2)
                { // Сигнал Long заблокирован
                    signal = new StrategyInterface.StrategySignal(StrategyInterface.OpenSignal.Empty,
                        signal.Close);
                }
                else if (signal.Open == StrategyInterface.OpenSignal.Sell && Settings.PosType == 1)
                { // Сигнал Short заблокирован
                    signal = new StrategyInterface.StrategySignal(StrategyInterface.OpenSignal.Empty,
                        signal.Close);
                }
            }

            // Запоминаем позиции всех сигналов
            if (LastSignal != signal)
            {
                // Each close timestamp is set only when the close part changes into that side.
                // This is the reference time for the close confirmation wait.
                if (signal.Close == StrategyInterface.CloseSignal.Long)
                {
                    if (LastSignal.Close != signal.Close)
                    {
                        if (IxriLia.Properties.Settings.Default.LogSignal)
                            Message("Сигнал на закрытие позиции лонг.", LogIcon.DownBlue);
                        CloseLongSignalTime = Data.ServerDateTime;
                    }
                }
                else if (signal.Close == StrategyInterface.CloseSignal.Short)
                {
                    if (LastSignal.Close != signal.Close)
                    {
                        if (IxriLia.Properties.Settings.Default.LogSignal)
                            Message("Сигнал на закрытие позиции шорт.", LogIcon.UpBlue);
                        CloseShortSignalTime = Data.ServerDateTime;
                    }

                }
                else if (signal.Close == StrategyInterface.CloseSignal.Both)
                {
                    if (LastSignal.Close != signal.Close)
                    {
                        if (IxriLia.Properties.Settings.Default.LogSignal)
                            Message("Сигнал на закрытие позиции лонг и шорт.", LogIcon.None);

                        // Moving from Long to Both keeps the earlier Long timestamp and stamps
                        // only Short, so the confirmation wait for the side already being closed
                        // is not restarted.
                        if (LastSignal.Close != StrategyInterface.CloseSignal.Long)
                        {
                            CloseLongSignalTime = Data.ServerDateTime;
                        }

                        if (LastSignal.Close != StrategyInterface.CloseSignal.Short)
                        {
                            CloseShortSignalTime = Data.ServerDateTime;
                        }
                    }
                }
                else if (signal.Close == StrategyInterface.CloseSignal.None)
                {
                    if (LastSignal.Close != signal.Close &&
                        IxriLia.Properties.Settings.Default.LogSignal && Settings.Mode == StrategyInterface.TradeMode.Tester)
                        Message("Сигнал на закрытие позиции отсутствует.", LogIcon.Info);
                }

                if (LastSignal.Open != signal.Open)
                {
                    if (IxriLia.Properties.Settings.Default.LogSignal)
                    {
                        if (signal.Open == StrategyInterface.OpenSignal.Empty)
                        {
                            Message("Сигнал на открытие позиции отсутствует.", LogIcon.Info);
                        }
                        else if (signal.Open == StrategyInterface.OpenSignal.Buy)
                        {
                            Message("Сигнал на открытие позиции лонг.", LogIcon.Up);
                        }
                        else if (signal.Open == StrategyInterface.OpenSignal.Sell)
                        {
                            Message("Сигнал на открытие позиции шорт.", LogIcon.Down);
                        }
                    }

                    // Set on any change of the opening part, including a change to Empty. The open
                    // confirmation wait counts from here.
                    OpenSignalTime = Data.ServerDateTime;
                }

                // The setter runs UpdateLastOpenSignal with the old value and raises
                // OnSignalChanged. Clearing LastMessage lets block messages log again for the new
                // signal.
                LastSignal = signal;
                LastMessage = string.Empty;
            }

            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();

            // With TradeBlockingDisable, the block is dropped as soon as the position is flat and
            // the signal does not open. Otherwise, for example, BlockDeal Buy with an incoming
            // (Sell, None) is cleared because the signal opposes the blocked long side.
            if (Settings.TradeBlockingDisable && BlockDeal != StrategyInterface.OpenSignal.Empty &&
                signal.Open == StrategyInterface.OpenSignal.Empty && PosInfo.Quantity == 0)
            {
                BlockDeal = StrategyInterface.OpenSignal.Empty;  // Сброс блокировки сделок
            }
            else
            {

                if (BlockDeal == StrategyInterface.OpenSignal.Buy)
                {
                    if (signal.Close == StrategyInterface.CloseSignal.Long ||
                        signal.Close == StrategyInterface.CloseSignal.Both ||
                        signal.Open == StrategyInterface.OpenSignal.Sell)
                    {
                        BlockDeal = StrategyInterface.OpenSignal.Empty;  // Сброс блокировки сделок
                    }
                }
                if (BlockDeal == StrategyInterface.OpenSignal.Sell)
                {
                    if (signal.Close == StrategyInterface.CloseSignal.Short ||
                        signal.Close == StrategyInterface.CloseSignal.Both || 
                        signal.Open == StrategyInterface.OpenSignal.Buy)
                    {
                        BlockDeal = StrategyInterface.OpenSignal.Empty;  // Сброс блокировки сделок
                    }
                }
            }

            // Acts on the new signal at once instead of waiting for the next timer tick.
            TradeAction();
        }

        /// <summary>
        /// Сигнал стратегии инвертируем
        /// В случае с закрытием позиций - закрваем противоположную
        /// </summary>
        private StrategyInterface.StrategySignal InverseSignal(StrategyInterface.StrategySignal Signal)
        {
            // Both and None stay as they are, Empty stays Empty, and each side maps to its
            // opposite.
            var open = StrategyInterface.OpenSignal.Empty;
            var close = StrategyInterface.CloseSignal.None;

            if (Signal.Open == StrategyInterface.OpenSignal.Buy)
            {
                open = StrategyInterface.OpenSignal.Sell;
            }
            else if (Signal.Open == StrategyInterface.OpenSignal.Sell)
            {
                open = StrategyInterface.OpenSignal.Buy;
            }

            if (Signal.Close == StrategyInterface.CloseSignal.Long)
            {
                close = StrategyInterface.CloseSignal.Short;
            }
            else if (Signal.Close == StrategyInterface.CloseSignal.Short)
            {
                close = StrategyInterface.CloseSignal.Long;
            }
            else if (Signal.Close == StrategyInterface.CloseSignal.Both)
            {
                close = StrategyInterface.CloseSignal.Both;
            }

            return new StrategyInterface.StrategySignal(open, close);
        }

        /// <summary>
        /// Adds to the close part the side opposite the opening. For example, (Sell, Short) gives
        /// close_long from the Sell and close_short from the signal, so the result is Both.
        /// </summary>
        private StrategyInterface.CloseSignal OpenSignalToCloseSignal(StrategyInterface.StrategySignal Signal)
        {
            bool close_long = Signal.Close == StrategyInterface.CloseSignal.Long ||
                              Signal.Close == StrategyInterface.CloseSignal.Both;

            bool close_short = Signal.Close == StrategyInterface.CloseSignal.Short ||
                               Signal.Close == StrategyInterface.CloseSignal.Both;
            if (Signal.Open == StrategyInterface.OpenSignal.Buy)
            {
                close_short = true;
            }
            else if (Signal.Open == StrategyInterface.OpenSignal.Sell)
            {
                close_long = true;
            }

            // The non-short-circuit & gives the same result as && here, because both operands are
            // plain locals.
            if (close_long & close_short)
            {
                return StrategyInterface.CloseSignal.Both;
            }
            else if (close_long)
            {
                return StrategyInterface.CloseSignal.Long;
            }
            else if (close_short)
            {
                return StrategyInterface.CloseSignal.Short;
            }

            return StrategyInterface.CloseSignal.None;
        }

        /// <summary>
        /// The checks run in order: session, loss limit, High/Low exit, empty signal. Then
        /// Trade_Action runs and its result is logged.
        /// </summary>
        public void TradeAction()
        {
            if (!isActive || !isActiveSession)
                return;


            // The risk module's loss state is consulted only in Real and Emulator modes, and only
            // when LossesControl is positive.
            if (Settings.LossesControl > 0 &&
                (Settings.Mode == StrategyInterface.TradeMode.Real
                || Settings.Mode == StrategyInterface.TradeMode.Emulator))
            {
                if (RiskModule != null &&
                    RiskModule.ProfitLossState == RiskManagement.RiskProfitLossState.Reached)
                {
                    return;
                }
            }

            if (Settings.ExitByHighLow)
            {
                // When ExitByHighLow has just sent a close, nothing else is traded on this call.
                if (ExitByHighLow())
                    return;
            }

            StrategyInterface.StrategySignal signal = LastSignal;

            // Таргет-схемы закончились
            if (signal.Open == StrategyInterface.OpenSignal.Empty &&
                signal.Close == StrategyInterface.CloseSignal.None)
                return;

            TradeActionResult Result = Trade_Action(signal);

            if (Result.Status == TradeActionStatus.Blocked ||
                Result.Status == TradeActionStatus.CloseBlocked)
            {
                // The dedupe key combines the signal and the reason, so the same block on a
                // changed signal is logged again.
                string msg = string.Format("{0}_{1}_{2}",
                    signal.Open, signal.Close, Result.Info);

                if (msg != LastMessage)
                {
                    // A block with empty Info is not logged, but its key is still stored, so it
                    // stays silent on later calls too.
                    if (Result.Info != string.Empty)
                        Message("Позиция " +
                            (Result.Status == TradeActionStatus.Blocked ? "открыта" : "закрыта") +
                            " не будет. " + Result.Info, LogIcon.Info);
                    LastMessage = msg;
                }
            }
            else if (Settings.StrategyName != "Нет" && Result.Status == TradeActionStatus.Error)
            {
                Message(string.Format("Ошибка. {0}", Result.Info), LogIcon.Error);
            }
        }

        /// <summary>
        /// Runs inside the LastSignal setter before the new value is stored. A change in the
        /// opening part resets LastOpenOrderId to 0, which lets OpenLong or OpenShort send one more
        /// increase order.
        /// </summary>
        private void UpdateLastOpenSignal(StrategyInterface.StrategySignal signal,
            StrategyInterface.StrategySignal prev_signal)
        {
            if (signal.Open != prev_signal.Open)
            {
                LastOpenOrderId = 0;
            }

            if (LastSignal_Type == LastOpenSignal.Second)
            {
                return;
            }

            // Если сигнал закрытия и открытия обратно - позиция не меняется
            StrategyInterface.IPositionInfo pinfo = Data.getPosition();
            // A close signal that matches the position held counts as a second signal. For
            // example, a quantity of 2 with Close Long sets Second.
            if ((pinfo.Quantity != 0 && signal.Close == StrategyInterface.CloseSignal.Both) ||
                (pinfo.Quantity > 0 && signal.Close == StrategyInterface.CloseSignal.Long) ||
                (pinfo.Quantity < 0 && signal.Close == StrategyInterface.CloseSignal.Short))
            {
                LastSignal_Type = LastOpenSignal.Second;
                return;
            }

            // Example: after start, (Buy, None) sets Long. A later (Empty, None) or (Sell, ...)
            // then sets Second, and from that point IsFirstSignal is false.
            if (signal.Open != StrategyInterface.OpenSignal.Empty
                && LastSignal_Type == LastOpenSignal.First)
            {
                LastSignal_Type = signal.Open == StrategyInterface.OpenSignal.Buy ?
                    LastOpenSignal.Long : LastOpenSignal.Short;
            }
            else if ((LastSignal_Type == LastOpenSignal.Long &&
                       (signal.Open == StrategyInterface.OpenSignal.Sell ||
                        signal.Open == StrategyInterface.OpenSignal.Empty)) ||
                     (LastSignal_Type == LastOpenSignal.Short &&
                        (signal.Open == StrategyInterface.OpenSignal.Buy ||
                         signal.Open == StrategyInterface.OpenSignal.Empty)))
            {
                LastSignal_Type = LastOpenSignal.Second;
            }
        }

        /// <summary>
        /// True from start until UpdateLastOpenSignal reaches Second. SkipFirstDeal and the
        /// position-increase branches read it.
        /// </summary>
        private bool IsFirstSignal()
        {
            return LastSignal_Type != LastOpenSignal.Second;
        }

        #region Private methods

        // Проверить условия и совершить торговое действие
        private TradeActionResult Trade_Action(StrategyInterface.StrategySignal signal)
        {
            // Checked first, so while ShowSignal is in force both opening and closing are blocked,
            // with BlockingReason as the message.
            if (!AllowAction)  // Торговая стратегия еще не загружена
            {
                return new TradeActionResult(TradeActionStatus.CloseBlocked, BlockingReason);
            }


            if (Settings.SkipFirstDeal)  // Если включен пропуск первого сигнала МТС
            {
                // While the first signal is still pending, close signals are skipped as well. A
                // signal without an opening part returns Success, so nothing is logged.
                if (IsFirstSignal())
                {
                    if (signal.Open == StrategyInterface.OpenSignal.Empty)
                    {
                        return new TradeActionResult(TradeActionStatus.Success);
                    }
                    else
                    {
                        return new TradeActionResult(TradeActionStatus.Blocked, string.Format("Пропуск первого сигнала после старта ({0}).",
                            signal.Open.ToString()));
                    }
                }
            }

            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();

            // The close path runs only when the close part matches the held side. A quantity of 3
            // with Close Short skips it.
            if (PosInfo.Quantity != 0)   // Есть открытая позиция
            {
                // Если есть закрывающий сигнал - попытка выйти из позиции
                if ((PosInfo.Quantity > 0 && (signal.Close == StrategyInterface.CloseSignal.Long ||
                                           signal.Close == StrategyInterface.CloseSignal.Both)) ||
                    (PosInfo.Quantity < 0 && (signal.Close == StrategyInterface.CloseSignal.Short ||
                                           signal.Close == StrategyInterface.CloseSignal.Both)))
                {   // Есть закрывающий сигнал

                    // PosType 0 blocks closing as well as opening, and PosType 5 blocks closing
                    // only.
                    if (Settings.PosType == 0)
                    {
                        return new TradeActionResult(TradeActionStatus.CloseBlocked,
                            "Открытие и закрытие позиции запрещено настройками");
                    }

                    if (Settings.PosType == 5)
                    {
                        return new TradeActionResult(TradeActionStatus.CloseBlocked,
                            "Закрытие позиции запрещено настройками");
                    }

                    // Server times strictly before CloseTimeBegin or after CloseTimeEnd are
                    // refused, so both bounds themselves are allowed.
                    if (Data.ServerTime < Settings.CloseTimeBegin ||
                        Data.ServerTime > Settings.CloseTimeEnd)
                    {   // Закрытие ограничено временем
                        return new TradeActionResult(TradeActionStatus.CloseBlocked,
                            string.Format("Закрытие позиции ограничено по времени: {0} - {1}.",
                            Settings.CloseTimeBegin, Settings.CloseTimeEnd));
                    }

                    // Waits from the close timestamp of the held side. For example, with the Long
                    // close stamped at 10:00:00 and a 5-second wait, closing is refused until the
                    // server time reaches 10:00:05.
                    if (Settings.CloseOrderСonfirmation &&
                        (PosInfo.Quantity > 0 ? CloseLongSignalTime : CloseShortSignalTime).AddSeconds((double)Settings.CloseOrderСonfirmationTime) > Data.ServerDateTime)
                    {   // Период ожидания подтверждения сигнала заявки на закрытие
                        return new TradeActionResult(TradeActionStatus.CloseBlocked,
                            string.Format("Ожидание подтверждения сигнала {0} сек.",
                            Settings.CloseOrderСonfirmationTime));
                    }

                    if (Settings.TradesOnBarClose)
                    {
                        // TradesOnBarCloseType 1 and 2 restrict closing to the bar-close window,
                        // and 0 and 2 restrict opening. With type 2 both are restricted.
                        if (Settings.TradesOnBarCloseType == 1 || Settings.TradesOnBarCloseType == 2)
                        {   // Закрытие только на закрытии свечи
                            string Error;
                            bool IsCloseBar = IsCloseBarTime(out Error);
                            if (Error != string.Empty)
                            {
                                return new TradeActionResult(TradeActionStatus.Error, Error);
                            }
                            else if (IsCloseBar == false)
                            {
                                return new TradeActionResult(TradeActionStatus.CloseBlocked,
                                    "Ожидание закрытия свечи. (Опция «Трейды на закрытии свечи»).");
                            }
                        }
                    }

                    // Расчет минимальной прибыли положения
                    if (Settings.CloseOrderMinProfit && Is_MinProfit_No_Achieved())
                    {
                        return new TradeActionResult(
                            TradeActionStatus.CloseBlocked,
                            string.Format("Минимальная прибыль для закрытия {0}{1}.",
                            Settings.CloseOrderMinProfitVal,
                            Settings.CloseOrderMinProfitUnit == 1 ? "%" : ""));
                    }
                    if (PosInfo.Quantity > 0)
                    {
                        if ((signal.Close == StrategyInterface.CloseSignal.Long ||
                            signal.Close == StrategyInterface.CloseSignal.Both))
                        {
                            // When a close order is already active, control falls through to the
                            // open checks and usually ends with Success, so the pending order is
                            // left to work.
                            if (HaveActiveOrders(StrategyInterface.Operation.Sell, true) == false)
                            {
                                return CloseLong(signal);
                            }
                        }
                    }
                    else if (PosInfo.Quantity < 0)
                    {
                        if ((signal.Close == StrategyInterface.CloseSignal.Short ||
                            signal.Close == StrategyInterface.CloseSignal.Both))
                        {
                            if (HaveActiveOrders(StrategyInterface.Operation.Buy, true) == false)
                            {
                                return CloseShort(signal);
                            }
                        }
                    }
                }
            }

            // A close part that covers the same side cancels the opening. For example, (Buy,
            // Short), which CloseByOpenSignal produces, still opens a long.
            bool open_buy = signal.Open == StrategyInterface.OpenSignal.Buy &&
                signal.Close != StrategyInterface.CloseSignal.Long &&
                signal.Close != StrategyInterface.CloseSignal.Both;

            bool open_sell = signal.Open == StrategyInterface.OpenSignal.Sell &&
                signal.Close != StrategyInterface.CloseSignal.Short &&
                signal.Close != StrategyInterface.CloseSignal.Both;

            if (open_buy || open_sell)  // Есть сигнал на открытие
            {
                // With a position already held, the open checks run only when
                // IncreasePositionBySignal is on.
                if (PosInfo.Quantity == 0 || Settings.IncreasePositionBySignal)
                {   // Длинной или короткой позиции нет или разрешено увеличивать позицию по открытию

                    // Проверка условий
                    // Запрет на открытие и закрытие
                    if (Settings.PosType == 0)
                    {
                        return new TradeActionResult(TradeActionStatus.Blocked,
                            "Открытие и закрытие позиции запрещено настройками.");
                    }

                    // Запрет на открытие
                    if (Settings.PosType == 4)
                    {
                        return new TradeActionResult(TradeActionStatus.Blocked,
                            "Открытие позиции запрещено настройками.");
                    }

                    // PosType 1, 3 and 5 allow opening a long. In Tester mode the block carries no
                    // text, so it is not logged.
                    if (open_buy && Settings.PosType != 1 && Settings.PosType != 3 && Settings.PosType != 5)
                    {
                        if (Settings.Mode == StrategyInterface.TradeMode.Tester)
                            return new TradeActionResult(TradeActionStatus.Blocked);
                        return new TradeActionResult(TradeActionStatus.Blocked,
                            "Открытие позиции Лонг запрещено настройками");
                    }

                    // PosType 2, 3 and 5 allow opening a short.
                    if (open_sell && Settings.PosType != 2 && Settings.PosType != 3 && Settings.PosType != 5)
                    {
                        if (Settings.Mode == StrategyInterface.TradeMode.Tester)
                            return new TradeActionResult(TradeActionStatus.Blocked);
                        return new TradeActionResult(TradeActionStatus.Blocked,
                            "Открытие позиции Шорт запрещено настройками");
                    }

                    // Uses the same inclusive bounds as the close window, applied to the open
                    // times.
                    if (Data.ServerTime < Settings.OpenTimeBegin ||
                        Data.ServerTime > Settings.OpenTimeEnd)
                    {   // Открытие ограничено временем
                        return new TradeActionResult(TradeActionStatus.Blocked,
                            string.Format("Открытие позиции ограничено по времени: {0} - {1}.",
                            Settings.OpenTimeBegin, Settings.OpenTimeEnd));
                    }

                    if (Settings.OneTradeOnBar)
                    {
                        string Error;
                        bool IsMadeTrade = HaveTradesOnBar(out Error);
                        if (Error != string.Empty)
                        {
                            return new TradeActionResult(TradeActionStatus.Error, Error);
                        }
                        else if (IsMadeTrade == true)
                        {
                            return new TradeActionResult(TradeActionStatus.Blocked,
                                "Включена опция «Один трейд в течение свечи».");
                        }
                    }

                    if (Settings.TradesOnBarClose)
                    {
                        if (Settings.TradesOnBarCloseType == 0 || Settings.TradesOnBarCloseType == 2)
                        {   // Открытие только на закрытии свечи
                            string Error;
                            bool IsCloseBar = IsCloseBarTime(out Error);
                            if (Error != string.Empty)
                            {
                                return new TradeActionResult(TradeActionStatus.Error, Error);
                            }
                            else if (IsCloseBar == false)
                            {
                                return new TradeActionResult(TradeActionStatus.Blocked,
                                    "Ожидание закрытия свечи. (Опция «Трейды на закрытии свечи»)");
                            }
                        }
                    }

                    // Расчет разрешен количества подряд идущих однообразных сигналов
                    if (OneWayLimitIsReached(signal))
                    {
                        return new TradeActionResult(TradeActionStatus.Blocked, string.Format(
                            "Включено ограничение на подряд идущие однонаправленные сделки ({0}).",
                            Settings.OneWayDealLimit));
                    }

                    // Same wait as on close, but counted from OpenSignalTime.
                    if (Settings.OpenOrderСonfirmation && OpenSignalTime.AddSeconds(
                        (double)Settings.OpenOrderСonfirmationTime) > Data.ServerDateTime)
                    {   // Период ожидания подтверждения сигнала заявки на открытие
                        return new TradeActionResult(TradeActionStatus.Blocked,
                            string.Format("Ожидание подтверждения сигнала {0} сек.",
                            Settings.OpenOrderСonfirmationTime));
                    }

                    if (open_buy)
                    {
                        // A flat position opens unless BlockDeal holds the same side and an
                        // open-direction order is already working.
                        if (BlockDeal != StrategyInterface.OpenSignal.Buy && PosInfo.Quantity == 0)
                        {
                            if (HaveActiveOrders(StrategyInterface.Operation.Buy, false) == false)
                                return OpenLong();
                        }
                        else if (Settings.IncreasePositionBySignal && PosInfo.Quantity > 0)
                        {
                            // An increase needs LastOpenOrderId to be 0, which limits it to one
                            // increase order per opening signal.
                            if (LastOpenOrderId == 0 &&
                                HaveActiveOrders(StrategyInterface.Operation.Buy, false) == false)
                                return OpenLong();
                        }
                        else if (BlockDeal == StrategyInterface.OpenSignal.Buy)
                        {
                            return new TradeActionResult(TradeActionStatus.Blocked,
                                "Включена блокировка сделок Long.");
                        }
                    }
                    else if (open_sell)
                    {
                        if (BlockDeal != StrategyInterface.OpenSignal.Sell && PosInfo.Quantity == 0)
                        {
                            if (HaveActiveOrders(StrategyInterface.Operation.Sell, false) == false)
                                return OpenShort();
                        }
                        else if (Settings.IncreasePositionBySignal && PosInfo.Quantity < 0)
                        {
                            if (LastOpenOrderId == 0 &&
                                HaveActiveOrders(StrategyInterface.Operation.Sell, false) == false)
                                return OpenShort();
                        }
                        else if (BlockDeal == StrategyInterface.OpenSignal.Sell)
                        {
                            return new TradeActionResult(TradeActionStatus.Blocked,
                                "Включена блокировка сделок Short.");
                        }
                    }
                }
            }

            // Also returned when nothing was sent, for example because an order is already active
            // or the position is on the opposite side.
            return new TradeActionResult(TradeActionStatus.Success);
        }

        // Открытие длинной позиции
        private TradeActionResult OpenLong()
        {
            // In Real mode only, an empty buy limit from the exchange data blocks opening before
            // any quantity is computed.
            if (Settings.OpenOrderCheckMaxLots && Settings.Mode == StrategyInterface.TradeMode.Real)
            {
                if (Data.getMaxBuySell(0, StrategyInterface.Operation.Buy, true).Quantity == 0)
                {
                    return new TradeActionResult(TradeActionStatus.Blocked, string.Format(
                        "Доступные лоты для покупки по инструменту {0} равны 0. " +
                        "Проверьте параметры счет-депо.", Settings.SecCode));
                }
            }
            string Error;

            String PriceIndVal = (string)Settings.getControlValue(PriceInd_ControlID);
            int qty = Helper.CalculateQuantity(StrategyInterface.Operation.Buy);

            string err;
            // The risk correction may shrink the quantity and report why through err. The message
            // is logged with the given key, using the Up icon while the quantity stays positive.
            qty = Helper.CorrectQty2Risk(qty, StrategyInterface.Operation.Buy, PriceIndVal, out err);

            if (err != string.Empty)
            {
                Message(EventType.Strategy, err, qty > 0 ? LogIcon.Up : LogIcon.Error, "calculate_risk_qty", 60);
                // A quantity cut to 0 by risk blocks without further text, because the reason has
                // already been logged.
                if (qty == 0)
                {
                    return new TradeActionResult(TradeActionStatus.Blocked);
                }
            }

            if (qty <= 0)
            {
                return new TradeActionResult(TradeActionStatus.Blocked,
                        "Расчётное количество в заявке для Long равно 0.");
            }

            decimal Buy_Price = Helper.CalculatePrice(StrategyInterface.Operation.Buy, false,
                PriceIndVal, out Error);
            if (Error != string.Empty)
            {
                return new TradeActionResult(TradeActionStatus.Error, Error);
            }
            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();
            if (PosInfo.Quantity == 0)
            {  // Позиции нет - ставим заявку на открытие.
                Trade.KillAllStopOrders(StrategyInterface.TransOwner.Strategy, "Открытие новой позиции.");
                // Active strategy stop orders are removed before a fresh position is opened.
                // LastOpenOrderId receives the transaction number, or 0 when SendOrderControl
                // sends nothing.
                LastOpenOrderId = SendOrderControl(StrategyInterface.Operation.Buy, Buy_Price, qty, false);
            }
            else if (PosInfo.Quantity > 0 &&
                Settings.IncreasePositionBySignal && LastOpenOrderId == 0 && !IsFirstSignal())
            {  // Смотрим разрешен к добавлению
                int IncreasePosQty = Helper.CalculateIncreaseQuantity(StrategyInterface.Operation.Buy, false);
                if (PosInfo.Quantity < IncreasePosQty &&
                    HaveActiveOrders(StrategyInterface.Operation.Buy, false) == false)
                {
                    // Adds only up to the target size. For example, holding 2 with a target of 5
                    // and a computed quantity of 4 gives min(3, 4) = 3.
                    int increase_qty = Math.Min(IncreasePosQty - PosInfo.Quantity, qty);
                    Message("Увеличение позиции по новому сигналу стратегии.", LogIcon.None);
                    Trade.KillAllStopOrders(StrategyInterface.TransOwner.Strategy,
                        "Увеличение позиции по новому сигналу стратегии.");
                    LastOpenOrderId = SendOrderControl(StrategyInterface.Operation.Buy, Buy_Price, increase_qty, false);
                }
            }

            return new TradeActionResult(TradeActionStatus.Success);
        }

        // Открытие короткой позиции
        private TradeActionResult OpenShort()
        {
            if (Settings.OpenOrderCheckMaxLots && Settings.Mode == StrategyInterface.TradeMode.Real)
            {
                if (Data.getMaxBuySell(0, StrategyInterface.Operation.Sell, true).Quantity == 0)
                {
                    return new TradeActionResult(TradeActionStatus.Blocked, string.Format(
                        "Доступные лоты для продажи по инструменту {0} равны 0. " +
                        "Проверьте параметры счет-депо.", Settings.SecCode));
                }
            }

            string Error;

            string PriceIndVal = (string)Settings.getControlValue(PriceInd_ControlID);
            int qty = Helper.CalculateQuantity(StrategyInterface.Operation.Sell);

            string err;
            qty = Helper.CorrectQty2Risk(qty, StrategyInterface.Operation.Sell, PriceIndVal, out err);

            if (err != string.Empty)
            {
                Message(EventType.Strategy, err, qty > 0 ? LogIcon.Up : LogIcon.Error, "calculate_risk_qty", 60);
                if (qty == 0)
                {
                    return new TradeActionResult(TradeActionStatus.Blocked);
                }
            }

            if (qty <= 0)
            {
                return new TradeActionResult(TradeActionStatus.Blocked,
                        "Расчётное количество в заявке для Short равно 0.");
            }

            decimal Sell_Price = Helper.CalculatePrice(StrategyInterface.Operation.Sell, false,
                PriceIndVal, out Error);
            if (Error != string.Empty)
            {
                return new TradeActionResult(TradeActionStatus.Error, Error);
            }
            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();
            if (PosInfo.Quantity == 0)
            {  // Позиции нет
                Trade.KillAllStopOrders(StrategyInterface.TransOwner.Strategy, "Открытие новой позиции.");
                LastOpenOrderId = SendOrderControl(StrategyInterface.Operation.Sell, Sell_Price, qty, false);
            }
            else if (PosInfo.Quantity < 0 &&
                Settings.IncreasePositionBySignal && LastOpenOrderId == 0 && !IsFirstSignal())
            {  // Смотрим разрешен к добавлению
                int IncreasePosQty = Helper.CalculateIncreaseQuantity(StrategyInterface.Operation.Sell, false);
                if (Math.Abs(PosInfo.Quantity) < IncreasePosQty &&
                    HaveActiveOrders(StrategyInterface.Operation.Sell, false) == false)
                {
                    // Works on absolute sizes. For example, holding -2 with a target of 5 and a
                    // computed quantity of 1 gives min(3, 1) = 1.
                    int increase_qty = Math.Min(IncreasePosQty - Math.Abs(PosInfo.Quantity), qty);
                    Message("Увеличение позиции по новому сигналу стратегии", LogIcon.None);
                    Trade.KillAllStopOrders(StrategyInterface.TransOwner.Strategy,
                        "Увеличение позиции по новому сигналу стратегии.");
                    LastOpenOrderId = SendOrderControl(StrategyInterface.Operation.Sell,
                        Sell_Price, increase_qty, false);
                }
            }

            return new TradeActionResult(TradeActionStatus.Success, string.Empty);
        }

        // Закрытие длинной позиции
        private TradeActionResult CloseLong(StrategyInterface.StrategySignal signal)
        {
            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();
            if (PosInfo.Quantity <= 0)
            {
                return new TradeActionResult(TradeActionStatus.Success);
            }

            string Error;

            string PriceIndVal = (string)Settings.getControlValue(PriceInd_ControlID);
            decimal sell_Price = Helper.CalculatePrice(StrategyInterface.Operation.Sell, true,
                PriceIndVal, out Error);

            if (Error != string.Empty)
            {
                return new TradeActionResult(TradeActionStatus.Error, Error);
            }

            bool can_open = true;
            // A trade already made on the current bar, or a time outside the open window, prevents
            // reversing. The position is then only closed.
            if (Settings.OneTradeOnBar)
            {
                if (HaveTradesOnBar(out Error) == true)
                    can_open = false;
            }

            if (Data.ServerTime < Settings.OpenTimeBegin || Data.ServerTime > Settings.OpenTimeEnd)
                can_open = false;

            // Error here is the one set by HaveTradesOnBar. When OneTradeOnBar is off, it still
            // holds the empty result from CalculatePrice.
            if (Error != string.Empty)
            {
                return new TradeActionResult(TradeActionStatus.Error, Error);
            }

            int qty = 0;
            // Reverses only when the signal also opens a Sell and does not close the short side. &
            // binds tighter than &&, so ReversPosition and can_open are combined first.
            if (Settings.ReversPosition & can_open && signal.Open == StrategyInterface.OpenSignal.Sell 
                && signal.Close != StrategyInterface.CloseSignal.Short
                && signal.Close != StrategyInterface.CloseSignal.Both)
            {
                qty = CalculateReversQuantity(signal);
            }
            else
            {
                qty = Math.Abs(PosInfo.Quantity);
            }

            // Проверка биржей
            int AvailQty = Data.getMaxBuySell(0, StrategyInterface.Operation.Sell, true).Quantity;
            if (AvailQty == 0)
            {
                return new TradeActionResult(TradeActionStatus.CloseBlocked, string.Format(
                    "Доступные лоты для продажи по инструменту {0} равны 0. " +
                    "Проверьте параметры счет-депо.", Settings.SecCode));
            }

            // Отменяем заявки по схеме Sell Limit стоп заявку
            // и снимаем зависимые от них заявки
            var StopOrders = Data.getActiveStopOrders();
            // Max over a bool predicate is true when any active stop has StopPrice at or above the
            // sell price. In that case, or when the quantity exceeds the available lots, every
            // strategy order and stop order is cancelled.
            if (qty > AvailQty ||
                (StopOrders.Length > 0 && StopOrders.Max(a => a.StopPrice >= sell_Price)))
            {
                Trade.KillAllOrders(StrategyInterface.TransOwner.Strategy, "закрытие позиции");
                Trade.KillAllStopOrders(StrategyInterface.TransOwner.Strategy, "закрытие позиции");
            }
            else
            {   // Снимаем активные заявки не зависимые от стоп-ордеров
                // Otherwise only active orders that are not the linked order of a StopLimit stop
                // are cancelled, so protective stop pairs stay in place.
                var LinkedStopOrdes = Data.getStopOrders().Where(a => a.StopOrderType ==
                    StrategyInterface.StopOrderType.StopLimit).Select(a => a.CoOrderNum);
                foreach (StrategyInterface.IOrder a in Data.getActiveOrders().Where(a =>
                    a.State == StrategyInterface.OrderState.Active && LinkedStopOrdes.Contains(a.OrderNum) == false).ToArray())
                {
                    Trade.KillOrder(StrategyInterface.TransOwner.Strategy, a.OrderNum, "закрытие позиции");
                }
            }
            // Снимаем ordinary iceberg Buy Limit по текущему инструменту
            foreach (StrategyInterface.IAlgoOrder OA in Data.getActiveAlgoOrders().Where(a =>
                        a.State == StrategyInterface.OrderState.Active &&
                        a.Operation == StrategyInterface.Operation.Buy).ToArray())
            {
                Trade.KillAlgoOrder(StrategyInterface.TransOwner.Strategy, OA.OrderNum, "закрытие позиции");
            }

            // The close order's transaction number is also stored in LastOpenOrderId. While it is
            // non-zero, the increase branches, which require 0, stay idle.
            LastOpenOrderId = SendOrderControl(StrategyInterface.Operation.Sell, sell_Price,
                qty, true);
            return new TradeActionResult(TradeActionStatus.Success);
        }

        // Закрытие короткой позиции
        private TradeActionResult CloseShort(StrategyInterface.StrategySignal signal)
        {
            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();
            if (PosInfo.Quantity >= 0)
            {
                return new TradeActionResult(TradeActionStatus.Success);
            }

            string Error;

            string PriceIndVal = (string)Settings.getControlValue(PriceInd_ControlID);
            decimal Buy_Price = Helper.CalculatePrice(StrategyInterface.Operation.Buy, true,
                PriceIndVal, out Error);

            if (Error != string.Empty)
            {
                return new TradeActionResult(TradeActionStatus.Error, Error);
            }

            bool can_open = true;
            if (Settings.OneTradeOnBar)
            {
                if (HaveTradesOnBar(out Error) == true)
                    can_open = false;
            }

            if (Data.ServerTime < Settings.OpenTimeBegin || Data.ServerTime > Settings.OpenTimeEnd)
                can_open = false;

            if (Error != string.Empty)
            {
                return new TradeActionResult(TradeActionStatus.Error, Error);
            }

            int qty = 0;
            // Reverses only when the signal also opens a Buy and does not close the long side.
            if (Settings.ReversPosition & can_open && signal.Open == StrategyInterface.OpenSignal.Buy
                && signal.Close != StrategyInterface.CloseSignal.Long
                && signal.Close != StrategyInterface.CloseSignal.Both)
            {
                qty = CalculateReversQuantity(signal);
            }
            else
            {
                qty = Math.Abs(PosInfo.Quantity);
            }

            // Проверка биржей
            int AvailQty = Data.getMaxBuySell(0, StrategyInterface.Operation.Buy, true).Quantity;
            if (AvailQty == 0)
            {
                return new TradeActionResult(TradeActionStatus.CloseBlocked, string.Format(
                    "Доступные лоты для покупки по инструменту {0} равны 0. " +
                    "Проверьте параметры счет-депо.", Settings.SecCode));
            }


            // Отменяем заявки по схеме Buy Limit стоп заявку
            // и снимаем зависимые от них заявки
            var StopOrders = Data.getActiveStopOrders();
            // Max over a bool predicate returns true if any active stop has StopPrice <= buy
            // price. In that case, or when lots are short, everything is cancelled.
            if (qty > AvailQty ||
                (StopOrders.Length > 0 && StopOrders.Max(a => a.StopPrice <= Buy_Price)))
            {
                Trade.KillAllOrders(StrategyInterface.TransOwner.Strategy, "закрытие позиции");
                Trade.KillAllStopOrders(StrategyInterface.TransOwner.Strategy, "закрытие позиции");
            }
            else
            {   // Снимаем активные заявки не зависимые от стоп-ордеров
                var LinkedStopOrdes = Data.getStopOrders().Where(a => a.StopOrderType ==
                    StrategyInterface.StopOrderType.StopLimit).Select(a => a.CoOrderNum);
                foreach (StrategyInterface.IOrder a in Data.getActiveOrders().Where(a =>
                    a.State == StrategyInterface.OrderState.Active && LinkedStopOrdes.Contains(a.OrderNum) == false).ToArray())
                {
                    Trade.KillOrder(StrategyInterface.TransOwner.Strategy, a.OrderNum, "закрытие позиции");
                }
            }
            // Снимаем ordinary iceberg Sell Limit по текущему инструменту
            foreach (StrategyInterface.IAlgoOrder OA in Data.getActiveAlgoOrders().Where(a =>
                        a.State == StrategyInterface.OrderState.Active &&
                        a.Operation == StrategyInterface.Operation.Sell).ToArray())
            {
                Trade.KillAlgoOrder(StrategyInterface.TransOwner.Strategy, OA.OrderNum, "закрытие позиции");
            }

            LastOpenOrderId = SendOrderControl(StrategyInterface.Operation.Buy, Buy_Price,
                qty, true);
            return new TradeActionResult(TradeActionStatus.Success);
        }

        /// <summary>
        /// Отправляет заявку на открытие или закрытие позиций исходя из настроек в контроле
        /// торгового модуля.
        /// </summary>
        /// <param name="price">Цена заявки</param>
        /// <param name="quantity">Количество лотов в заявке</param>
        /// <param name="IsClose">Тип операции true - закрытие позиции false - открытие</param>
        /// <returns>Номер транзакции выставленной заявки. </returns>
        public long SendOrderControl(StrategyInterface.Operation operation, decimal price, int quantity,
                                     bool IsClose)
        {
            long TransID = 0;

            if (!HaveActiveOrders(operation, IsClose))
            {
                // Plain orders carry the "Is_Close" tag only when closing. CheckActiveOrders reads
                // this tag to spare close orders from cancellation for mismatching the signal.
                if (Settings.OpenOrderUseAlgo == false && IsClose == false || Settings.CloseOrderUseAlgo== false && IsClose == true)
                {
                    TransID = Trade.SendOrder(StrategyInterface.TransOwner.Strategy, operation, price, quantity, String.Empty,
                                              (IsClose == true) ? "Is_Close" : null);
                }
                else if (Settings.OpenOrderUseAlgo == true && IsClose == false || Settings.CloseOrderUseAlgo == true && IsClose == true)
                {
                    // The algo type comes from the close or open settings, depending on IsClose.
                    // Types other than Iceberg and Ladder send nothing, so the method returns 0.
                    StrategyInterface.AlgoOrderType AlgoType = IsClose == true ? Settings.CloseOrderAlgoType : Settings.OpenOrderAlgoType;

                    if (AlgoType == StrategyInterface.AlgoOrderType.Iceberg)
                    {
                        // Iceberg orders are sent with a null tag and Ladder orders with
                        // "Is_Close". Both receive !IsClose as their fifth argument.
                        TransID = Trade.SendIcebergOrder(StrategyInterface.TransOwner.Strategy,
                            operation, price, quantity, !IsClose, null);
                    }
                    else if (AlgoType == StrategyInterface.AlgoOrderType.Ladder)
                    {
                        TransID = Trade.SendLadderOrder(StrategyInterface.TransOwner.Strategy,
                            operation, price, quantity, !IsClose, "Is_Close");
                    }
                }
            }
            return TransID;
        }

        private bool HaveActiveOrders(StrategyInterface.Operation Operation, bool IsClose)
        {
            // When algo orders are in use for this kind of order, any active algo order with the
            // same operation also counts, whoever owns it.
            if (Settings.OpenOrderUseAlgo && !IsClose || Settings.CloseOrderUseAlgo && IsClose)
            {
                if (Trade.HaveActiveChain(StrategyInterface.ChainType.NewOrder, Operation))
                    return true;
                else
                    return Data.getActiveAlgoOrders().Where(a =>
                            a.Operation == Operation).Any();
            }
            else
            {
                return Trade.HaveActiveChain(StrategyInterface.ChainType.NewOrder, Operation);
            }
        }

        /// <summary>
        /// 0 means no pending opening or increase order. It is reset on a change of the opening
        /// signal, when its order times out, and in OnStop.
        /// </summary>
        private long LastOpenOrderId = 0; // Номер транзакции последней заявки на открытие позиции


        /// <summary>
        /// Makes two passes. Plain orders are checked first, skipping orders linked to StopLimit
        /// stops and orders placed by other owners. Active algo orders owned by the strategy are
        /// checked second. In both passes, expired orders and orders that contradict the stored
        /// signal are cancelled.
        /// </summary>
        private void CheckActiveOrders()
        {
            // This local copy shadows the property, so the whole scan works on one signal value.
            StrategyInterface.StrategySignal LastSignal = this.LastSignal;
            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();

            StrategyInterface.IOrder[] Orders = Data.getActiveOrders();
            var LinkedStopOrdes = Data.getActiveStopOrders().Where(a =>
                a.StopOrderType == StrategyInterface.StopOrderType.StopLimit).Select(a => a.CoOrderNum);
            foreach (StrategyInterface.IOrder a in Orders.Where(a =>
                LinkedStopOrdes.Contains(a.OrderNum) == false).ToArray())
            {
                StrategyInterface.ITransactionReply TI = Data.getTransaction(a.TransID);
                // An order whose transaction is unknown is treated as the strategy's own.
                if (TI == null || TI.Owner == StrategyInterface.TransOwner.Strategy)
                {
                    // An order counts as closing when it works against the current position. For
                    // example, a Buy while short is closing, and a Buy while flat is opening.
                    bool is_close = a.Operation == StrategyInterface.Operation.Buy && PosInfo.Quantity < 0 ||
                        a.Operation == StrategyInterface.Operation.Sell && PosInfo.Quantity > 0;

                    #region Отзывает просроченные заявки

                    if ((!is_close && Settings.OpenOrderWaitingEnabled) || (is_close && Settings.CloseOrderWaitingEnabled))
                    {
                        uint Seconds = is_close ? Settings.CloseOrderWaiting : Settings.OpenOrderWaiting;
                        // Example: an order placed at 10:00:00 with a 30-second wait is cancelled
                        // once the server time is past 10:00:30.
                        DateTime WaitingTime = a.Datetime.AddSeconds(Seconds);
                        if (Data.ServerDateTime > WaitingTime)
                        {
                            // Closing orders are cancelled even when partly filled. Opening orders
                            // are cancelled only while no lot has been filled.
                            if (is_close == true || a.Balance == a.Quantity)
                            // Для заявок на открытие позиции отзываются только полностью нетронутые заявки
                            {
                                Trade.KillOrder(StrategyInterface.TransOwner.Strategy, a.OrderNum,
                                    string.Format("время ожидания исполнения заявки истекло: {0} сек", Seconds),
                                    "WaitingTimeOut");

                                if (a.TransID == LastOpenOrderId)
                                {
                                    LastOpenOrderId = 0; // На случай если была выставлена
                                                            // следующая заявка на увеличение позиции
                                }
                            }
                        }
                    }

                    #endregion

                    // Orders tagged "Is_Close" are exempt from the mismatch rule below. All others
                    // are cancelled when they trade against the stored close or open part.
                    if (TI == null || TI.Tag is string == false || (string)TI.Tag != "Is_Close")
                    {
                        if (LastSignal.Close == StrategyInterface.CloseSignal.Long &&
                            a.Operation == StrategyInterface.Operation.Buy ||
                            LastSignal.Close == StrategyInterface.CloseSignal.Short &&
                            a.Operation == StrategyInterface.Operation.Sell ||
                            LastSignal.Open == StrategyInterface.OpenSignal.Buy &&
                            a.Operation == StrategyInterface.Operation.Sell ||
                            LastSignal.Open == StrategyInterface.OpenSignal.Sell &&
                            a.Operation == StrategyInterface.Operation.Buy)
                        {
                            Trade.KillOrder(StrategyInterface.TransOwner.Strategy, a.OrderNum,
                                "несоответствие типа заявки сигналу мтс");
                            continue;
                        }
                    }
                }
            }

            // Снятие зависших заявок, ожидающих срабатывания
            foreach (var a in Data.getActiveAlgoOrders())
            {
                // Algo orders are checked only when they belong to the strategy, and they have no
                // tag exemption.
                if (a.Owner == StrategyInterface.TransOwner.Strategy)
                {
                    bool is_close = a.Operation == StrategyInterface.Operation.Buy && PosInfo.Quantity < 0 ||
                        a.Operation == StrategyInterface.Operation.Sell && PosInfo.Quantity > 0;
                    #region Отзывает просроченные заявки

                    if ((!is_close && Settings.OpenOrderWaitingEnabled) || (is_close && Settings.CloseOrderWaitingEnabled))
                    {
                        uint Seconds = is_close ? Settings.CloseOrderWaiting : Settings.OpenOrderWaiting;
                        DateTime WaitingTime = a.Datetime.AddSeconds(Seconds);
                        if (Data.ServerDateTime > WaitingTime)
                        {
                            Trade.KillAlgoOrder(StrategyInterface.TransOwner.Strategy, a.OrderNum, string.Format("время ожидания исполнения заявки истекло: {0} сек", Seconds));

                            if (a.OrderNum == LastOpenOrderId)
                            {
                                LastOpenOrderId = 0; // На случай если была выставлена следующая заявка на увеличение позиции
                            }
                        }
                    }
                    #endregion

                    if (LastSignal.Close == StrategyInterface.CloseSignal.Long &&
                        a.Operation == StrategyInterface.Operation.Buy ||
                        LastSignal.Close == StrategyInterface.CloseSignal.Short &&
                        a.Operation == StrategyInterface.Operation.Sell ||
                        LastSignal.Open == StrategyInterface.OpenSignal.Buy &&
                        a.Operation == StrategyInterface.Operation.Sell ||
                        LastSignal.Open == StrategyInterface.OpenSignal.Sell &&
                        a.Operation == StrategyInterface.Operation.Buy)
                    {
                        Trade.KillAlgoOrder(StrategyInterface.TransOwner.Strategy, a.OrderNum,
                            "несоответствие типа заявки сигналу мтс");
                    }
                }
            }
        }

        // Проверка минимальной прибыли по текущей позиции
        private bool Is_MinProfit_No_Achieved()
        {
            // CloseOrderMinProfitUnit 0 compares the position result in currency, and any other
            // value compares it in percent. For example, a minimum of 100 with a currency result
            // of 80 returns true, so Trade_Action blocks the close.
            StrategyInterface.IPositionFinancialResult fr = Helper.GetPositionFinancialResult();

            if (Settings.CloseOrderMinProfitUnit == 0)  // В валюте
            {
                if (fr.Currency < Settings.CloseOrderMinProfitVal)
                    return true; // Прибыль низкая
            }
            else // В процентах
            {
                if (fr.Percent < Settings.CloseOrderMinProfitVal)
                    return true; // Прибыль низкая
            }

            return false;
        }

        /// <summary>
        /// Starts from the absolute position. When the close signal matches the held side and
        /// PosType allows the opposite side, it adds a fresh opening quantity so one order both
        /// closes and reverses. For example, long 3 plus 2 to sell gives 5.
        /// </summary>
        private int CalculateReversQuantity(StrategyInterface.StrategySignal signal)
        {
            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();
            int qty = Math.Abs(PosInfo.Quantity);

            if (PosInfo.Quantity > 0)
            {
                if (signal.Close == StrategyInterface.CloseSignal.Long ||
                    signal.Close == StrategyInterface.CloseSignal.Both)
                {
                    // Если разрешены позиции шорт - переворачиваем одним ордером Sell
                    if (Settings.PosType == 2 || Settings.PosType == 3)
                    {
                        qty += Helper.CalculateQuantity(StrategyInterface.Operation.Sell);

                        // On MICEX and FORTS a reversal larger than the exchange limit falls back
                        // to a plain close. For example, 5 against a limit of 4 returns 3.
                        if (Settings.Exchange == StrategyInterface.ExchangeType.MICEX ||
                            Settings.Exchange == StrategyInterface.ExchangeType.FORTS)// Проверка для Spot и FORTS
                        {
                            int iMaxLots = Data.getMaxBuySell(0, StrategyInterface.Operation.Sell, true).Quantity; // Проверка биржей
                            if (qty > iMaxLots)
                            {
                                qty = Math.Abs(PosInfo.Quantity);
                            }
                        }
                    }
                    return qty;
                }
            }
            else if (PosInfo.Quantity < 0)
            {
                if (signal.Close == StrategyInterface.CloseSignal.Short ||
                    signal.Close == StrategyInterface.CloseSignal.Both)
                {
                    // Если разрешены позиции лонг - переворачиваем одним ордером Buy
                    if (Settings.PosType == 1 || Settings.PosType == 3)
                    {
                        qty += Helper.CalculateQuantity(StrategyInterface.Operation.Buy);

                        if (Settings.Exchange == StrategyInterface.ExchangeType.MICEX ||
                            Settings.Exchange == StrategyInterface.ExchangeType.FORTS)// Проверка для Spot и FORTS
                        {
                            int iMaxLots = Data.getMaxBuySell(0, StrategyInterface.Operation.Buy, true).Quantity;// Проверка биржей
                            if (qty > iMaxLots)
                            {
                                qty = Math.Abs(PosInfo.Quantity);
                            }
                        }
                    }
                    return qty;
                }
            }
            return qty;
        }

        /// <summary>
        /// Applies only when the option is on with a positive limit, the signal opens, and the
        /// position is flat. The trade history is scanned from newest to oldest.
        /// </summary>
        private bool OneWayLimitIsReached(StrategyInterface.StrategySignal signal)
        {
            StrategyInterface.IPositionInfo PosInfo = Data.getPosition();
            if (Settings.OneWayDealEnable && Settings.OneWayDealLimit > 0 &&
                signal.Open != StrategyInterface.OpenSignal.Empty &&
                PosInfo.Quantity == 0)
            {
                // Однообразные сделки - это сделки происходящие когда позиция
                // находится в нейтральном состоянии и поступает сигнал на открытие позиции
                // проверка лимита однообразных сигналов выполняется только при неоткрытой позиции.

                StrategyInterface.ITrade[] Trades = Data.getTrades().OrderByDescending(a =>
                    a.DateTime).ToArray();
                if (Trades.Length == 0)
                {
                    return false;
                }

                int PosDirect = 0;   // Направление позиции
                List<StrategyInterface.OpenSignal> TradeHistory = new List<StrategyInterface.OpenSignal>();
                foreach (StrategyInterface.ITrade Trade in Trades)
                {
                    int Direct = PosDirect;
                    // The sum is signed with Buy counting negative. Walking backwards, the trade
                    // that brings the sum back to zero or across it is the one that opened that
                    // round trip, and its side is recorded.
                    PosDirect += Trade.Operation == StrategyInterface.Operation.Buy ?
                        -1 * Trade.Quantity : Trade.Quantity;
                    if (PosDirect == 0 || Direct * PosDirect < 0)
                    {   // Если позиция меняет текущее значение
                        TradeHistory.Add(Trade.Operation == StrategyInterface.Operation.Buy ?
                            StrategyInterface.OpenSignal.Buy : StrategyInterface.OpenSignal.Sell);

                        // Example: newest to oldest, the trades Sell 1, Buy 1, Sell 1, Buy 1
                        // record Buy twice. With a limit of 2 and a Buy signal, the limit counts
                        // as reached. Mixed sides give false.
                        if (TradeHistory.Count >= Settings.OneWayDealLimit)
                            return TradeHistory.All(a => a == signal.Open);
                    }
                }
            }

            return false;
        }

        // Определяет время закрытия свечи МТС.
        private bool IsCloseBarTime(out string Error)
        {
            Error = string.Empty;

            if (Settings.TradesOnBarClose == false || Settings.BarCloseTime <= 0)
                return false;

            if (Strategy == null)
                return false;

            if (Settings.StrategyPriceKey == null)
            {
                Error = "Стратегия не содержит идентификатора графика цены, " +
                    "необходимого для работы опции «Трейды на закрытии свечи»";
                return false;
            }

            string PriceIndVal = Strategy.Data.getControlValue<string>(Settings.StrategyPriceKey);
            string strErr;
            // Only the last two candles are requested, which is enough for Helper.GetTimeFrame to
            // work out the bar length.
            StrategyInterface.ICandleInfo[] bars = Data.getPriceCandles(PriceIndVal, 2, out strErr);
            if (strErr != string.Empty)
            {
                Error = strErr;
                return false;
            }
            int TimeFrameMinutes = Helper.GetTimeFrame(bars);
            // A window as long as the bar itself is rejected. For example, a 5-minute frame is 300
            // seconds, so a BarCloseTime of 300 returns false.
            if (Settings.BarCloseTime >= (TimeFrameMinutes * 60))
                return false;

            int Qty = Data.getPosition().Quantity;

            return Strategy.Helper.IsCloseBarTime((int)Settings.BarCloseTime, TimeFrameMinutes);
        }

        // Определяет были ли сделки в течение свечи
        private bool HaveTradesOnBar(out string Error)
        {
            Error = string.Empty;

            DateTime BarBegin;
            DateTime BarEnd;
            if (Strategy == null)
                return false;

            // Проверяем что цена определена
            if (Settings.StrategyPriceKey == null)
            {
                Error = "Стратегия не содержит идентификатора графика цены, необходимого для работы опции «Один трейд в течение свечи»";
                return false;
            }

            string PriceIndVal = Strategy.Data.getControlValue<string>(Settings.StrategyPriceKey);
            string strErr;
            StrategyInterface.ICandleInfo[] Candles = this.Data.getPriceCandles(PriceIndVal, 2, out strErr);
            if (strErr != string.Empty)
            {
                Error = strErr;
                return false;
            }
            int TimeFrameMinutes = Helper.GetTimeFrame(Candles);
            BarBegin = Candles.Max(a => a.DateTime);

            // When no time frame can be worked out, the bar is treated as open-ended.
            if (TimeFrameMinutes > 0)
                BarEnd = BarBegin.AddMinutes(TimeFrameMinutes);
            else
                BarEnd = DateTime.MaxValue;

            return this.Data.getTrades().Where(a => a.DateTime >= BarBegin && a.DateTime < BarEnd).Count() > 0;
        }

        #endregion

        #region Private fields.
        /// <summary>
        /// Starts false, so Trade_Action returns CloseBlocked until the first SetSignal call.
        /// </summary>
        private bool AllowAction; // флаг разрешающий совершать сделки по сигналам МТС
        #endregion

        #region Внутренние методы

        // Функция создает экземпляр стратегии на основании названия стратегии 
        // в переменных настроек модуля стратегии.
        private StrategyInterface.IStrategy CreateInstance()
        {
            // Returns null when no strategy matches the configured name.
            StrategyInfo si = StrategyHelper.GetStrategyByName(Settings.StrategyName);
            return si?.CreateInstance();
        }

        private void DropInstance()
        {
            if (Strategy != null)
            {
                // The field is cleared before Dispose, so a handler running during disposal finds
                // Strategy null and does nothing.
                StrategyInterface.IStrategy copy = Strategy;
                Strategy = null;
                if (copy is IDisposable)
                {
                    ((IDisposable)copy).Dispose();
                }
            }
        }

        //автоматическое определение контрола, несущего значение "источник цены" (dataseries) ("выбор инструмента")
        private string GetPriceIndicatorControlName()
        {
            StrategyInfo si = StrategyHelper.GetStrategyByName(Settings.StrategyName);
            if (si != null)
            {
                var Controls = si.GetControls(Settings.CustomStrategyConfigId);
                // Takes the first control of type S_GraphID_TextBox whose indicator type is Price,
                // and returns its key.
                var p = Controls.FirstOrDefault(a => a.Value is StrategyInterface.S_GraphID_TextBox && 
                    ((StrategyInterface.S_GraphID_TextBox)a.Value).Itype == StrategyInterface.IndicatorType.Price);
                // FirstOrDefault yields the default pair when nothing matches, and that case falls
                // through to the empty-string result.
                if (!p.Equals(default(KeyValuePair<string, StrategyInterface.S_Control>)))
                {
                    return p.Key;
                }
            }
            return string.Empty;
        }

        #endregion

        internal override void Message(string message, LogIcon Icon = LogIcon.None)
        {
            // Every message from this module is logged under the Strategy event type.
            base.Message(EventType.Strategy, message, Icon);
        }

        internal override void ErrorMessage(string message)
        {
            // State and status are set to Error on every call. Only a message different from
            // LastError is logged, so repeats of the same error produce one log line.
            State = ModuleState.Error;
            ChangeSecurityStatus(SecurityStatus.Error);

            if (LastError != message)
            {
                LastError = message;
                Message(string.Format("Ошибка. {0}", message), LogIcon.RedCircle);
            }
        }

        internal override void ErrorException(Exception e, string msg)
        {
            // Sets the Error state and logs the message before the base class handles the
            // exception itself.
            ErrorMessage(msg);
            base.ErrorException(e, msg);
        }

        internal override void ResetError()
        {
            // Acts only when the status is Error. A FatalError state survives, because ClearError
            // resets only the Error state.
            if (Settings.Status == SecurityStatus.Error)
            {
                ChangeSecurityStatus(SecurityStatus.Active);
                ClearError();
            }
        }

        private void ClearError()
        {
            if (State == ModuleState.Error)
            {
                State = ModuleState.Active;
            }
            LastError = string.Empty;
        }

        private string LastError = string.Empty;

        /// <summary>
        /// The setter does nothing on an equal value. Otherwise it runs UpdateLastOpenSignal with
        /// the old value before storing the new one, then raises OnSignalChanged with the new
        /// signal and the current BlockDeal.
        /// </summary>
        private StrategyInterface.StrategySignal LastSignal
        {
            get { return _LastSignal; }
            set
            {
                if (_LastSignal != value)
                {
                    UpdateLastOpenSignal(value, _LastSignal);
                    _LastSignal = value;

                    OnSignalChanged?.Invoke(this, new SignalChangedEventArgs(Settings.id, value, BlockDeal));
                }
            }
        }
        /// <summary>
        /// Public so other code can read and set the block. Each actual change raises
        /// OnSignalChanged with the current signal.
        /// </summary>
        public StrategyInterface.OpenSignal BlockDeal // Сделки заблокированные
        {
            get { return _BlockDeal; }
            set
            { 
                if (_BlockDeal != value)
                {
                    _BlockDeal = value;
                 
                    OnSignalChanged?.Invoke(this, new SignalChangedEventArgs(Settings.id, LastSignal, value));
                }
            }
        }

        /// <summary>
        /// 0 means the level has not been set. ExitByHighLow recomputes both levels when either is
        /// 0.
        /// </summary>
        private decimal Extreme_high;
        private decimal Extreme_low;
        /// <summary>
        /// The quantity seen on the previous call. A sign change against it means a new position,
        /// so the levels are recomputed.
        /// </summary>
        private int Prev_qty;

        /// <summary>
        /// Returns true only after it has asked Trade to close the position. TradeAction then skips
        /// its normal signal handling on that call.
        /// </summary>
        public bool ExitByHighLow()
        {
            if (Strategy == null)
                return false;

            StrategyInterface.IPositionInfo pos = Data.getPosition();
            if (pos.Quantity == 0)
            {
                Extreme_high = 0;
                Extreme_low = 0;
                Prev_qty = pos.Quantity;
                return false;
            }

            // The levels are recomputed when unset, or when the position has flipped or only now
            // opened, because the product of the old and new quantity is not positive. For
            // example, 2 × -1 = -2.
            if (Extreme_high==0 || Extreme_low == 0 || Prev_qty*pos.Quantity <=0)
            {
                if (Settings.StrategyPriceKey == null)
                    return false;

                string PriceIndVal = Strategy.Data.getControlValue<string>(Settings.StrategyPriceKey);
                string strErr=String.Empty;
                StrategyInterface.ICandleInfo[] bars = Data.getPriceCandles(PriceIndVal, 2, out strErr);
                if (strErr != string.Empty || bars.Length<2)
                {
                    return false;
                }

                // The two most recent candles give the levels, widened by the spread. For example,
                // highs of 101 and 103 with a spread of 0.5 give 103.5, and lows of 99 and 98 give
                // 97.5.
                Extreme_high = Math.Max(bars[0].High, bars[1].High) + Settings.ExitByHighLowSpread;
                Extreme_low = Math.Min(bars[0].Low, bars[1].Low) - Settings.ExitByHighLowSpread;

                if (pos.Quantity>0)
                    Message("Определена цена Low (" + Extreme_low.ToString() + ") опции выхода по пробою High/Low свечи открытия позиции", LogIcon.None);
                else
                    Message("Определена цена High (" + Extreme_high.ToString() + ") опции выхода по пробою High/Low свечи открытия позиции", LogIcon.None);
            }

            Prev_qty = pos.Quantity;

            // The position is read again here, and its sign picks which level is watched.
            int Qty = Data.getPosition().Quantity;
            var last = Data.getParam<decimal>(StrategyInterface.SecurityParams.Last);
            if (Qty > 0)
            {
                // A long position is closed when the Last price falls below the low level.
                if (Extreme_low>0 && last < Extreme_low)
                {
                    Trade.TryClosePosition(StrategyInterface.TransOwner.Strategy, "Закрытие позиции по пробою Low " + Extreme_low.ToString());
                    return true;
                }
            }
            else
            {
                // A short position is closed when the Last price rises above the high level.
                if (Extreme_high>0 && last > Extreme_high)
                {
                    Trade.TryClosePosition(StrategyInterface.TransOwner.Strategy, "Закрытие позиции по пробою High " + Extreme_high.ToString());
                    return true;
                }
            }

            return false;
        }
    }
}
