using System;
using System.Collections.Generic;
using StrategyInterface;
using IxriLia.Components.Log;

namespace IxriLia.Modules
{
    #region Класс Module
    /// <summary>
    /// Модуль.
    /// Абстрактный класс который определяет некоторые свойства и методы необходимые (или предоставляемые, но не обязательные) каждому модулю
    /// </summary>
    public abstract class Module : IModule
    {
        #region Поля и свойства
        /// <summary>
        /// Name appears in the fatal-error message, so it must be usable while State changes.
        /// </summary>
        public abstract string Name { get;}
        private ModuleState _State;
        /// <summary>
        /// Setting State to the value it already has does nothing, so the fatal message is written
        /// once per transition.
        /// </summary>
        public ModuleState State
        {
            get
            {
                return _State;
            }
            protected set
            {
                if (_State != value)
                {
                    _State = value;
                    if (value == ModuleState.FatalError)
                    {
                        Message($"Работа модуля {Name} прекращена.", LogIcon.Error);
                    }
                }
            }
        }
        /// <summary>
        /// In milliseconds. The value is 1000 unless changed through SetTimerPeriod, which always
        /// keeps it positive and a multiple of 100.
        /// </summary>
        public int OnTimerPeriod { get; protected set; }
        #endregion Поля и свойства

        public event EventHandler<ModuleLogMessageEventArgs> LogMessage;
        protected void LogMessageCall(ModuleLogMessageEventArgs message)
        {
            LogMessage?.Invoke(this, message);
        }

        #region Data
        /// <summary>
        /// Settings reads through SM on each access, so it always reflects the manager's current
        /// settings object.
        /// </summary>
        protected SettingsManager SM;
        protected IModuleDataHelper Data { get; }
        protected IModuleTradeHelper Trade { get; }
        protected IModuleHelper Helper { get; }
        protected ISettingsExtended Settings
        {
            get
            {
                return SM.Settings;
            }
        }
        #endregion Data

        #region Конструктор
        public Module(SettingsManager SM, IModuleDataHelper Data, IModuleTradeHelper Trade, IModuleHelper Helper)
        {
            this.SM = SM;
            this.Data = Data;
            this.Trade = Trade;
            this.Helper = Helper;
            OnTimerPeriod = 1000;
            Messages = new Dictionary<string, DateTime>();
        }
        #endregion Конструктор

        #region Обработка событий из iStrategy
        /// <summary>
        /// Вызывается при запуске потока данных
        /// </summary>
        public virtual void OnStart()
        {
            // Sets Active on start, clearing Error. Overrides should call the base method to keep
            // this.
            State = ModuleState.Active;
        }
        /// <summary>
        /// Вызывается при останове потока данных
        /// </summary>
        public virtual void OnStop()
        {
            // Clearing the throttle history lets the next start log every context again without
            // delay.
            Messages.Clear();
        }
        /// <summary>
        /// Событие вызывается каждые 1000 мсек., период может быть изменен с помощью SetTimerPeriod()
        /// </summary>
        public virtual void OnTimer()
        {
        }
        /// <summary>
        /// Вызывается при изменении статуса бумаги.
        /// </summary>
        /// <param name="old_status">Старый статус</param>
        /// <param name="new_status">Новый статус</param>
        public virtual void OnStatusChanged(SecurityStatus old_status, SecurityStatus new_status)
        {
        }
        /// <summary>
        /// Вызывается при изменении настройки.
        /// </summary>
        public virtual void OnSettingsPropertyChanged(string propertyName, bool isExtended)
        {
        }
        /// <summary>
        /// Вызывается при изменении значения контрола.
        /// </summary>
        public virtual void OnControlValueChanged(string controlName)
        {
        }
        /// <summary>
        /// Вызывается при изменении настроек.
        /// </summary>
        public virtual void OnSettingsChanged()
        {
        }
        #endregion Обработка событий из iStrategy

        #region Обработчики событий терминала
        /// <summary>
        /// Событие появление новой или изменение существующей заявки
        /// </summary>
        /// <param name="order">Объект заявки</param>
        public virtual void OnOrder(IOrder order)
        {
        }
        /// <summary>
        /// Событие появления новой или изменении существующей алгоритмической заявки
        /// </summary>
        /// <param name="Order">Информация о заявке</param>
        /// <param name="ChangedType">Тип изменения в заявке</param>
        public virtual void OnAlgoOrder(IAlgoOrder Order, AlgoOrderChangedType ChangedType)
        {
        }
        /// <summary>
        /// Событие появление новой или изменение существющей стоп-заявки
        /// </summary>
        /// <param name="stop_order">Объект заявки</param>
        public virtual void OnStopOrder(IStopOrder stop_order)
        {
        }
        /// <summary>
        /// Событие появления новой записи в “Таблице сделок”
        /// </summary>
        /// <param name="trade">Объект сделки</param>
        public virtual void OnTrade(ITrade trade)
        {
        }
        /// <summary>
        /// Событие появления новой записи в “Таблице ограничений”
        /// Доступно только для External приложений
        /// </summary>
        /// <param name="depolimit">Текущие лимиты по бумагам по счету</param>
        public virtual void OnDepoLimit(IDepoLimit depolimit)
        {
        }
        /// <summary>
        /// Событие появления новой записи в “Таблице клиентских позиций FORTS” или изменении существующей
        /// Доступно только для External приложений
        /// </summary>
        /// <param name="fch">Объект позиций</param>
        public virtual void OnFuturesClientHolding(IFuturesClientHolding fch)
        {
        }
        /// <summary>
        /// Вызывается при обновлении позиции по инструменту. Требуется передачи информации о позициях (необходимо включить через btnPositionsCalc)
        /// </summary>
        /// <param name="pos">Позиция по инструменту</param>
        public virtual void OnPositionChanged(IPositionInfo pos)
        {
        }
        /// <summary>
        /// Вызывается при обновлении котировок бумаги
        /// </summary>
        /// <param name="quotes">Котировки</param>
        public virtual void OnQuote(IQuoteL2 quotes)
        {
        }
        /// <summary>
        /// Событие ответа от сервера со статусом транзакции
        /// </summary>
        /// <param name="trans_info">Объект информации об ответе на транзакцию</param>
        public virtual void OnTransReply(ITransactionReply trans_info)
        {
        }
        /// <summary>
        /// Событие получения информации об обезличенной сделки по инструменту.
        /// Доступно только для External приложений!
        /// </summary>
        /// <param name="price">Информация об обезличенной сделки</param>
        public virtual void OnPrice(ILastPriceInfo price)
        {
        }
        #endregion Обработчики событий терминала

        #region Методы для настройки модуля
        /// <summary>
        /// Изменяет статус бумаги
        /// </summary>
        /// <param name="status">Новый статус</param>
        protected void ChangeSecurityStatus(SecurityStatus status)
        {
            SM.ChangeSecurityStatus(status);
        }
        #endregion Методы для настройки модуля

        #region Методы для помощи
        /// <summary>
        /// Устанавливает период вызова события OnTimer()
        /// </summary>
        /// <param name="period">Период в мсек.</param>
        protected void SetTimerPeriod(int period)
        {
            //Округляем до сотен
            int p = Convert.ToInt32(Math.Round(period / 100m) * 100);
            OnTimerPeriod = (p > 0) ? p : 100;
        }
        internal virtual void Message(string message, LogIcon Icon = LogIcon.None)
        {
            Message(EventType.System, message, Icon);
        }
        internal virtual void Message(EventType mtype, string message, LogIcon Icon)
        {
            LogMessageCall(new ModuleLogMessageEventArgs(mtype, message, Icon));
        }
        /// <summary>
        /// Logs a message at most once per interval seconds for each context. Time is server time
        /// from Data, so the throttle follows the exchange clock, not the local one.
        /// </summary>
        internal virtual void Message(EventType mtype, string message, LogIcon Icon, string context, int interval)
        {
            // An empty context shares one slot with all other empty contexts. A null context
            // throws when used as a dictionary key.
            if (context == string.Empty)
            {
                context = "default_context";
            }
            DateTime dt = Data.getServerTime();
            if (Messages.ContainsKey(context))
            {
                // Strictly greater: with interval 5 a message exactly 5 seconds after the last one
                // is suppressed. Suppressed messages do not move the stored time.
                if ((dt - Messages[context]).TotalSeconds > interval)
                {
                    Message(mtype, message, Icon);
                    Messages[context] = dt;
                }
            }
            else
            {
                Message(mtype, message, Icon);
                Messages.Add(context, dt);
            }
        }
        /// <summary>
        /// Context key to the server time when that context was last logged.
        /// </summary>
        private Dictionary<string, DateTime> Messages;
        /// <summary>
        /// Error moves an Active module to Error but leaves FatalError and other states unchanged.
        /// ResetError undoes only Error.
        /// </summary>
        internal virtual void ErrorMessage(string message)
        {
            Message(EventType.System, message, LogIcon.Error);
            if (State == ModuleState.Active)
            {
                State = ModuleState.Error;
            }
        }
        internal virtual void ErrorMessage(EventType mtype, string message)
        {
            Message(mtype, message, LogIcon.Error);
            if (State == ModuleState.Active)
            {
                State = ModuleState.Error;
            }
        }
        internal virtual void ErrorException(Exception e, string msg)
        {
            // Goes to LogHelper directly rather than the LogMessage event, so module subscribers
            // do not see exceptions.
            LogHelper.WarnException(msg, e, Settings);
            if (State == ModuleState.Active)
            {
                State = ModuleState.Error;
            }
        }
        /// <summary>
        /// Returns to Active only from Error, so a FatalError module stays stopped.
        /// </summary>
        internal virtual void ResetError()
        {
            if (State == ModuleState.Error)
            {
                State = ModuleState.Active;
            }
        }

        #endregion Методы для помощи
    }
    #endregion Класс Module
}
