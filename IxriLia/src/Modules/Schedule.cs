/*
 * Closes the position on a schedule while the trading session is active. A timer tick first checks
 * the session status parameter and switches the security status between NoActiveSession and
 * Active. It then closes the position if it has been open longer than a set age, or if server time
 * falls inside one of up to three configured closing windows. The windows are rebuilt from
 * settings in OnStart and OnSettingsChanged and kept in Timers, which OnTimer reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxriLia.Components.Log;

namespace IxriLia.Modules
{
    class Schedule : Module, IModule
    {
        /// <summary>
        /// Each tuple holds the window start (close time minus period), the close time, and the
        /// period in seconds used in the log message.
        /// </summary>
        List<Tuple<TimeSpan, TimeSpan, Int32>> Timers;
        public override string Name => "Schedule";

        public Schedule(SettingsManager SM, IModuleDataHelper Data, IModuleTradeHelper Trade, IModuleHelper Helper)
            : base(SM, Data, Trade, Helper)
        {
            SetTimerPeriod(1000);
        }
        public override void OnStart()
        {
            base.OnStart();
            // Timers must be filled before the immediate OnTimer call below, because OnTimer reads
            // Timers.Count.
            Timers = GetTimers();
            OnTimer();//запуск таймера без задержки после инициализации стратегии
        }
        public override void OnSettingsChanged()
        {
            // Rebuilding here lets edited close times or periods take effect on the next tick
            // without a restart.
            Timers = GetTimers();
        }
        /// <summary>
        /// Runs each timer period. While the session is down it only records the status and
        /// returns, so no close is tried outside trading hours.
        /// </summary>
        public override void OnTimer()
        {
            Boolean is_client_active = IsSessionActive();
            if (!is_client_active)//Торговая сессия не идет
            {
                if (Settings.Status != SecurityStatus.NoActiveSession)
                    ChangeSecurityStatus(SecurityStatus.NoActiveSession);
                return;
            }
            else if (Settings.Status == SecurityStatus.NoActiveSession)//Торговля возобновилась
            {
                ChangeSecurityStatus(SecurityStatus.Active);
                Message("Возобновление торговли", LogIcon.GreenCircle);
            }

            // The age check runs first on every active tick. Both it and the window check below
            // can ask to close in the same tick, and ClosePositions skips the call once the
            // quantity is zero.
            OpenPositionTime();
            if (Data.getPosition().Quantity != 0 && Timers.Count > 0)
            {
                // Both bounds are inclusive and the first matching window wins. With close time
                // 18:45:00 and period 60, the window is 18:44:00 through 18:45:00.
                Tuple<TimeSpan, TimeSpan, int> t1 = Timers.Where(a => Data.ServerTime >= a.Item1 && Data.ServerTime <= a.Item2).FirstOrDefault();
                if (t1 != null)
                {
                    // The log line is written only while no strategy-owned order tagged "Is_Close"
                    // is active, so it is not repeated every second while a close order is
                    // pending. ClosePositions is still called on each tick in the window.
                    if (Data.getActiveOrders().Select(o => new { o, t = Data.getTransaction(o.TransID) }).ToArray().Count(o => o.t != null && o.t.Owner == StrategyInterface.TransOwner.Strategy && o.t.Tag is String && (String)o.t.Tag == "Is_Close") == 0)
                    {
                        Message($"Закрытие позиции по времени за {t1.Item3} секунд до {t1.Item2}");
                    }
                    ClosePositions("Закрытие позиции по времени");
                }
            }
        }
        /// <summary>
        /// Builds one window per enabled close timer, in order 1 to 3. Disabled timers are left
        /// out, so the list may be empty and OnTimer then skips the window check.
        /// </summary>
        private List<Tuple<TimeSpan, TimeSpan, Int32>> GetTimers()
        {
            List<Tuple<TimeSpan, TimeSpan, Int32>> t = new List<Tuple<TimeSpan, TimeSpan, Int32>>();
            if (Settings.CloseTimer1Enabled)
                t.Add(new Tuple<TimeSpan, TimeSpan, int>(Settings.CloseTimer1Value.Subtract(new TimeSpan(0, 0, Settings.CloseTimer1Period)), Settings.CloseTimer1Value, Settings.CloseTimer1Period));//конец закрытия - 60 откр.сессии, открытие, период
            if (Settings.CloseTimer2Enabled)
                t.Add(new Tuple<TimeSpan, TimeSpan, int>(Settings.CloseTimer2Value.Subtract(new TimeSpan(0, 0, Settings.CloseTimer2Period)), Settings.CloseTimer2Value, Settings.CloseTimer2Period));//конец закрытия - 60 откр.сессии, открытие, период
            if (Settings.CloseTimer3Enabled)
                t.Add(new Tuple<TimeSpan, TimeSpan, int>(Settings.CloseTimer3Value.Subtract(new TimeSpan(0, 0, Settings.CloseTimer3Period)), Settings.CloseTimer3Value, Settings.CloseTimer3Period));//конец закрытия - 60 откр.сессии, открытие, период

            return t;
        }
        public override void OnStatusChanged(SecurityStatus old_status, SecurityStatus new_status)
        {
            // The stop is logged only when the status moves to NoActiveSession from a status other
            // than Disabled.
            if (new_status == SecurityStatus.NoActiveSession && old_status != SecurityStatus.Disabled)
                Message("Остановка. Торговая сессия не идет", LogIcon.BlueCircle);
        }
        private void ClosePositions(String msg)
        {
            if (Data.getPosition().Quantity != 0)
                Trade.TryClosePosition(StrategyInterface.TransOwner.Strategy, msg);
        }
        /// <summary>
        /// FORTS securities are read through clearing_status and others through TradingStatus. Only
        /// a value of 1 counts as an active session; any other value, including 0, means inactive.
        /// </summary>
        Boolean IsSessionActive()
        {
            Int32 sessionStatus = 0;
            if (Settings.Exchange == StrategyInterface.ExchangeType.FORTS)
                sessionStatus = Data.getParam<Int32>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.clearing_status);//для фьючерсов
            else
                sessionStatus = Data.getParam<Int32>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.TradingStatus); //для акций
            return sessionStatus == 1;
        }
        /// <summary>
        /// Closes a position older than OpenPositionTime seconds. Age is measured from the trade
        /// that opened the current position, which is found by walking trades backwards from the
        /// current quantity.
        /// </summary>
        void OpenPositionTime()
        {
            if (Settings.PosType == 0)
                return;//выходим, если позиций нет
            if (!Settings.OpenPositionTimeEnable)
                return;//выходим, если опция не включена
            StrategyInterface.IPositionInfo pos = Data.getPosition();
            if (pos.Quantity == 0)
                return;//выходим, если позиций нет

            // Trades are sorted newest first so that undoing them one at a time rebuilds the
            // earlier balances.
            List<StrategyInterface.ITrade> trades = Data.getTrades().OrderByDescending(a => a.DateTime).ToList();//Все сделки
            if (trades.Count > 0)
            {
                Int32 bal = pos.Quantity;//Аккумулятор лотов
                foreach (StrategyInterface.ITrade trade in trades)
                {
                    Int32 cur_bal = bal;//Предыдущий баланс
                    // Undoing a buy lowers the balance and undoing a sell raises it. With position
                    // +3 and newest trades buy 2 then buy 1, the balance goes 3 to 1 to 0, so the
                    // older buy 1 opened the position.
                    bal += (trade.Operation == StrategyInterface.Operation.Buy ? -1 * trade.Quantity : trade.Quantity);//Новый баланс
                    // A balance of exactly zero, or a sign change such as +1 to -2 (product below
                    // zero), marks the trade that opened the current side.
                    if (bal == 0 || (cur_bal * bal) < 0)//ищем сделку, после которой лоты переходы через ноль
                    {
                        // The opening trade is younger than the allowed age, so nothing is done
                        // yet. Older trades are not examined.
                        if (Data.ServerDateTime - trade.DateTime < new TimeSpan(0, 0, (Int32)Settings.OpenPositionTime))
                            break; //сделка еще не старее авторизованного интервала
                        if (pos.Quantity > 0)
                        {
                            // An active sell NewOrder chain for a long position counts as a close
                            // already in progress, so no second close is started.
                            if (!Trade.HaveActiveChain(StrategyInterface.ChainType.NewOrder, StrategyInterface.Operation.Sell))
                            {
                                Message($"Истекло время открытой позиции ({Settings.OpenPositionTime} сек.), позиция будет закрыта.", LogIcon.Info);
                                ClosePositions("Закрытие позиции по времени");
                            }
                        }
                        else if (pos.Quantity < 0)
                        {
                            if (!Trade.HaveActiveChain(StrategyInterface.ChainType.NewOrder, StrategyInterface.Operation.Buy))
                            {
                                Message($"Истекло время открытой позиции ({Settings.OpenPositionTime} сек.), позиция будет закрыта.", LogIcon.Info);
                                ClosePositions("Закрытие позиции по времени");
                            }
                        }
                        break;//время обработали, выходим и больше не обрабатываем
                    }
                }
            }
        }
        internal override void Message(string message, LogIcon Icon = LogIcon.None)
        {
            base.Message(EventType.Strategy, message, Icon);
        }
    }
}
