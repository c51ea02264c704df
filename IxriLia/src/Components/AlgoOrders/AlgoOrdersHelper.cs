/*
 * Keeps a process-wide registry of running iceberg and ladder algorithmic orders and routes
 * connector order updates, a quarter-second timer tick and kill requests to each active one. Each
 * send method looks up the security's price step, builds the order with a new transaction number,
 * subscribes to its change event, stores it and announces it. The other overloads only convert or
 * compute the parts and delegate down to the overload that takes AlgoOrderPart[]. When an order
 * reports Complete or Killed, AlgoOrderChanged forwards the event and drops the order from the
 * registry. The static calculation helpers split a volume into iceberg or ladder parts and round
 * prices down to a multiple of the price step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using StrategyInterface;
using IxriLia.Connector;
using System.Windows.Forms;

namespace IxriLia.Components.AlgoOrders
{
    /// <summary>
    /// All state is static and set up by the static constructor, so the timer and the event
    /// subscriptions start on the first access to any member of this class.
    /// </summary>
    public static class AlgoOrdersHelper
    {
        /// <summary>
        /// Raised with a null sender. It fires for creation here and for every change an order
        /// reports through AlgoOrderChanged.
        /// </summary>
        public static event EventHandler<AlgoOrderChangedEventArgs> OnAlgoOrder;
        //сообщаем подписчикам ивента что изменился заявка
        static void OnAlgoOrderCall(IAlgoOrderExtended order, AlgoOrderChangedType ChangedType)
        {
            // The event arguments wrap whatever order object the caller passes: a Clone result on
            // creation, or the order an AlgoOrderChanged event carries.
            AlgoOrderChangedEventArgs e = new AlgoOrderChangedEventArgs(order, ChangedType);
            OnAlgoOrder?.Invoke(null, e);
        }

        /// <summary>
        /// Fires every 250 ms from the first use of the class and drives each active order's
        /// OnTimer. Callbacks run on pool threads, so they can overlap with connector events.
        /// </summary>
        static System.Threading.Timer CheckTimer;
        /// <summary>
        /// Holds every order created here until it reports Complete or Killed. Lookups by number
        /// use SingleOrDefault, which throws if two matching entries share one number.
        /// </summary>
        static ThreadSafeCollection<IAlgoOrderExtended> AlgoOrders;
        
        //Номер последней заплинированной транзакции
        static int lastId;
        //Таймаут в секундах перед ожидающими транзакциями
        public const int TransactionTimeOut = 10;
        //Таймаут в секундах для ожидания пришедшей транзакциями
        public const int OrderReceiveTimeOut = 20;
        /// <summary>
        /// Interlocked makes the counter safe to call from several threads at once. Each call
        /// returns the previous value plus one, so numbers are distinct within one run.
        /// </summary>
        static int CreateId() => Interlocked.Increment(ref lastId);

        static AlgoOrdersHelper()
        {
            // Both the first run and the period are 250 ms.
            CheckTimer = new System.Threading.Timer(CheckTimerCallBack, null, 250, 250);
            // Starting at clock time times 1000 leaves room for 1000 numbers per second of start
            // time. For example, 14:30:05 gives 143005000, and the largest value, 235959000, still
            // fits in an int.
            AlgoOrders = new ThreadSafeCollection<IAlgoOrderExtended>();
            //Начальный номер транзакции формируем из текущего времени
            //для того чтобы сделать уникальными номера транзакций даже с учетом перезапуска приложения
            lastId = int.Parse(DateTime.Now.ToString("HHmmss") + "000");

            // The connector is reached through ConnectorHelper when the type initialises, so
            // ConnectorHelper.Connector must already exist by then.
            ConnectorHelper.Connector.OnOrder += Connector_OnOrder;
            ConnectorHelper.Connector.StateChanged += Connector_StateChanged;
            Settings_item.StatusChanged += Settings_item_StatusChanged;
        }

        /// <summary>
        /// Disabling an instrument kills its algo orders on behalf of the user. Other status
        /// changes are ignored.
        /// </summary>
        private static void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            if (e.NewStatus == SecurityStatus.Disabled)
            {
                // The sender is expected to be the settings item, which carries the security,
                // account and client codes used for matching.
                ISecInfo sec = sender as ISecInfo;
                KillAllAlgoOrders(TransOwner.User, sec, "остановка работы инструмента");
            }
        }

        /// <summary>
        /// Any state other than Connected counts as a lost connection. Active orders are killed on
        /// behalf of the strategy, not the user.
        /// </summary>
        private static void Connector_StateChanged(object sender, global::Connector.ConnectorStateChangedEventArgs e)
        {
            if (e.NewState != global::Connector.ConnectorState.Connected)
            {
                // ToArray takes a snapshot first, because KillOrder can trigger AlgoOrderChanged,
                // which removes the order from the collection.
                foreach (var order in AlgoOrders.Where(a => a.State == OrderState.Active).ToArray())
                    order.KillOrder(TransOwner.Strategy, "потеряно соединение с терминалом");
            }
        }

        /// <summary>
        /// Every connector order update goes to every active algo order. Each algo order must
        /// decide for itself whether the update belongs to it.
        /// </summary>
        private static void Connector_OnOrder(IOrder order, bool is_new)
        {
            // ToArray takes a snapshot, because OnOrder can finish an order, and AlgoOrderChanged
            // then removes it from the collection during the loop.
            foreach (var AOrder in AlgoOrders.Where(a => a.State == OrderState.Active).ToArray())
                AOrder.OnOrder(order);
        }

        /// <summary>
        /// Only orders still active get their periodic tick. Any waiting or resending logic inside
        /// an order relies on this 250 ms cadence.
        /// </summary>
        static void CheckTimerCallBack(object state)
        {
            foreach (var AOrder in AlgoOrders.Where(a => a.State == OrderState.Active).ToArray())
                AOrder.OnTimer();
        }

        /// <summary>
        /// Выставляет Айсберг заявку
        /// </summary>
        public static long SendIcebergOrder(
            ISettingsExtended Settings,
            TransOwner Owner,
            Operation Operation,
            AlgoOrderPart[] Parts,
            int IcebergDelay,
            object Tag = null)
        {
            // Returns 0 when the security is unknown or has a zero price step, so callers must
            // treat 0 as "not created".
            ISecurityInfo sec_info = ConnectorHelper.Connector.getSecurityInfo(Settings.ClassCode, Settings.SecCode);
            if (sec_info == null || sec_info.StepPrice == 0)
                return 0;

            // Each order gets a new transaction number from CreateId. That number is what the
            // method returns and what the lookup methods search by.
            IcebergOrder order = new IcebergOrder(Settings, sec_info.StepPrice, Owner, Operation, CreateId(), Parts, IcebergDelay, Tag);
            // Subscribe before adding, so the registry never holds an order whose completion would
            // go unnoticed.
            order.OrderChanged += AlgoOrderChanged;
            AlgoOrders.Add(order);
            // Subscribers receive the Clone result, not the registered object that the helper
            // keeps driving.
            OnAlgoOrderCall((IAlgoOrderExtended)order.Clone(), AlgoOrderChangedType.Created);
            return order.OrderNum;
        }

        /// <summary>
        /// Перегруженный метод. Выставляет Айсберг заявку
        /// </summary>
        public static long SendIcebergOrder(
            ISettingsExtended Settings,
            TransOwner Owner,
            Operation Operation,
            IAlgoOrderIcebergPart[] Parts,
            int IcebergDelay,
            object Tag = null)
        {
            // Parts are numbered from 1 in array order.
            AlgoOrderPart[] parts = Parts.Select((p, index) => new AlgoOrderPart(index + 1, p)).ToArray();
            return SendIcebergOrder(Settings, Owner, Operation, parts, IcebergDelay, Tag);
        }

        /// <summary>
        /// Перегруженный метод. Выставляет Айсберг заявку
        /// </summary>
        public static long SendIcebergOrder(
            ISettingsExtended Settings,
            TransOwner Owner,
            Operation Operation,
            decimal Price,
            int Quantity,
            int IcebergVisibleQuantity,
            decimal IcebergLotsScatter,
            decimal IcebergPricesScatter,
            int IcebergDelay,
            object Tag = null)
        {
            // Random parts are produced on every call, so two identical calls give different
            // splits.
            IAlgoOrderIcebergPart[] Parts = CalculateIcebergParts(Settings, Operation, Price, Quantity, IcebergVisibleQuantity, IcebergLotsScatter, IcebergPricesScatter);
            return SendIcebergOrder(Settings, Owner, Operation, Parts, IcebergDelay, Tag);
        }

        /// <summary>
        /// Перегруженный метод. Выставляет Айсберг заявку
        /// </summary>
        public static long SendIcebergOrder(
            ISettingsExtended Settings,
            TransOwner Owner,
            Operation Operation,
            decimal Price,
            int Quantity,
            bool IsOpen,
            object Tag = null)
        {
            // IsOpen picks the settings block for opening a position; false picks the one for
            // closing.
            IAlgoOrdersConfig config = IsOpen ? Settings.OpenAlgoOrdersConfig : Settings.CloseAlgoOrdersConfig;

            return SendIcebergOrder(
                Settings,
                Owner,
                Operation,
                Price,
                Quantity,
                config.IcebergVisibleQuantity,
                config.IcebergLotsScatter,
                config.IcebergPricesScatter,
                config.IcebergDelay,
                Tag);
        }

        /// <summary>
        /// Изменить параметры Айсберг заявки с сохранением исполненного объема
        /// </summary>
        public static void ChangeIcebergOrder(long OrderNumber, AlgoOrderPart[] Parts, int IcebergDelay)
        {
            // Only an active iceberg with this number can be changed. An unknown, finished or
            // ladder number is ignored silently.
            IAlgoOrderExtended op = AlgoOrders.SingleOrDefault(a => a.OrderNum == OrderNumber && a.OrderType == AlgoOrderType.Iceberg && a.State == OrderState.Active);
            if (op != null)
                ((IcebergOrder)op).ChangeOrder(Parts, IcebergDelay);
        }

        /// <summary>
        /// Выставляет Лесенка заявку
        /// </summary>
        public static long SendLadderOrder(
            ISettings Settings,
            TransOwner Owner,
            Operation Operation,
            AlgoOrderPart[] Parts,
            LadderDirection Direction,
            bool InstantlyCreateOrders,
            object Tag = null)
        {
            // The same guard as in the iceberg send: 0 means no order was created.
            ISecurityInfo sec_info = ConnectorHelper.Connector.getSecurityInfo(Settings.ClassCode, Settings.SecCode);
            if (sec_info == null || sec_info.StepPrice == 0)
                return 0;

            LadderOrder order = new LadderOrder(Settings, sec_info.StepPrice, Owner, Operation, CreateId(), Parts, Direction, InstantlyCreateOrders, Tag);
            order.OrderChanged += AlgoOrderChanged;
            AlgoOrders.Add(order);
            OnAlgoOrderCall((IAlgoOrderExtended)order.Clone(), AlgoOrderChangedType.Created);
            return order.OrderNum;
        }

        /// <summary>
        /// Перегруженный метод. Выставляет Лесенка заявку
        /// </summary>
        public static long SendLadderOrder(
            ISettings Settings,
            TransOwner Owner,
            Operation Operation,
            IAlgoOrderLadderPart[] Parts,
            LadderDirection Direction,
            bool InstantlyCreateOrders,
            object Tag = null)
        {
            // Parts are numbered from 1 in array order.
            AlgoOrderPart[] parts = Parts.Select((p, index) => new AlgoOrderPart(index + 1, p)).ToArray();
            return SendLadderOrder(Settings, Owner, Operation, parts, Direction, InstantlyCreateOrders, Tag);
        }

        /// <summary>
        /// Перегруженный метод. Выставляет Лесенка заявку
        /// </summary>
        public static long SendLadderOrder(
            ISettings Settings,
            TransOwner Owner,
            Operation Operation,
            decimal Price,
            int Quantity,
            int LadderFirstLevelQuantity,
            decimal LadderLotsMultiplier,
            LadderLotsMultiplierType LadderLotsMultiplierType,
            decimal LadderStepValue,
            AlgoOrderUnit LadderStepUnits,
            decimal LadderOrdersIndentValue,
            AlgoOrderUnit LadderOrdersIndentUnits,
            LadderDirection Direction,
            bool InstantlyCreateOrders,
            object Tag = null)
        {
            // The price step is fetched here because CalculateLadderParts needs it to round the
            // step and indent. A zero step returns 0 before any parts are built.
            ISecurityInfo sec_info = ConnectorHelper.Connector.getSecurityInfo(Settings.ClassCode, Settings.SecCode);
            if (sec_info == null || sec_info.StepPrice == 0)
                return 0;

            IAlgoOrderLadderPart[] Parts = CalculateLadderParts(
                            sec_info.StepPrice,
                            Operation,
                            Price,
                            Quantity,
                            LadderFirstLevelQuantity,
                            LadderLotsMultiplier,
                            LadderLotsMultiplierType,
                            LadderStepValue,
                            LadderStepUnits,
                            LadderOrdersIndentValue,
                            LadderOrdersIndentUnits,
                            Direction);
            return SendLadderOrder(Settings, Owner, Operation, Parts, Direction, InstantlyCreateOrders, Tag);
        }

        /// <summary>
        /// Перегруженный метод. Выставляет Лесенка заявку
        /// </summary>
        public static long SendLadderOrder(
            ISettingsExtended Settings,
            TransOwner Owner,
            Operation Operation,
            decimal Price,
            int Quantity,
            bool IsOpen,
            object Tag = null)
        {
            // Direction and InstantlyCreateOrders also come from the chosen config, unlike the
            // explicit overload, where the caller passes them.
            IAlgoOrdersConfig config = IsOpen ? Settings.OpenAlgoOrdersConfig : Settings.CloseAlgoOrdersConfig;

            return SendLadderOrder(Settings,
            Owner,
            Operation,
            Price,
            Quantity,
            config.LadderFirstLevelQuantity,
            config.LadderLotsMultiplier,
            config.LadderLotsMultiplierType,
            config.LadderStepValue,
            config.LadderStepUnits,
            config.LadderOrdersIndentValue,
            config.LadderOrdersIndentUnits,
            config.LadderDirection,
            config.LadderInstantlyCreateOrders,
            Tag);
        }

        /// <summary>
        /// Изменить параметры Лесенка заявки с сохранением исполненного объема
        /// </summary>
        public static void ChangeLadderOrder(long OrderNumber, AlgoOrderPart[] Parts)
        {
            // Only an active ladder with this number can be changed. Any other match is ignored
            // silently.
            IAlgoOrderExtended op = AlgoOrders.SingleOrDefault(a => a.OrderNum == OrderNumber && a.OrderType == AlgoOrderType.Ladder && a.State == OrderState.Active);
            if (op != null)
                ((LadderOrder)op).ChangeOrder(Parts);
        }

        /// <summary>
        /// Вызывается при изменении состояния заявки
        /// </summary>
        static void AlgoOrderChanged(object sender, AlgoOrderChangedEventArgs e)
        {
            // Subscribers see the final Complete or Killed event before the order is removed.
            OnAlgoOrderCall(e.Order, e.ChangedType);
            if (e.ChangedType == AlgoOrderChangedType.Complete || e.ChangedType == AlgoOrderChangedType.Killed)
            {
                IAlgoOrderExtended order = sender as IAlgoOrderExtended;
                // Unsubscribing stops a finished order from calling back into the registry again.
                order.OrderChanged -= AlgoOrderChanged;
                AlgoOrders.Remove(order);
            }
        }


        /// <summary>
        /// Отменить Айсберг или Лесенка заявку
        /// </summary>
        public static bool KillAlgoOrder(TransOwner Owner, long OrderNumber, string Reason)
        {
            // Returns true whenever an active order with this number existed, whatever KillOrder
            // then does.
            IAlgoOrderExtended order = AlgoOrders.SingleOrDefault(a => a.OrderNum == OrderNumber && a.State == OrderState.Active);
            order?.KillOrder(Owner, Reason);

            return order != null;
        }

        /// <summary>
        /// Отменить Айсберг или Лесенка заявку
        /// </summary>
        public static void KillAllAlgoOrders(TransOwner Owner, ISecInfo SInfo, string Reason)
        {
            // An order matches only when security, class, account and client code all match.
            // Snapshotting with ToArray guards against removals during the kills.
            foreach (var order in AlgoOrders.Where(a => a.State == OrderState.Active && a.SecCode == SInfo.SecCode && a.ClassCode == SInfo.ClassCode && a.Account == SInfo.Account && a.ClientCode == SInfo.ClientCode).ToArray())
                order.KillOrder(Owner, Reason);
        }

        /// <summary>
        /// Отменить Айсберг или Лесенка заявку
        /// </summary>
        public static void KillAlgoOrders(TransOwner Owner, ISecInfo SInfo, AlgoOrderType OrderType, string Reason)
        {
            // Same as KillAllAlgoOrders, but narrowed to one algo type.
            foreach (var order in AlgoOrders.Where(a => a.State == OrderState.Active && a.OrderType == OrderType && a.SecCode == SInfo.SecCode && a.ClassCode == SInfo.ClassCode && a.Account == SInfo.Account && a.ClientCode == SInfo.ClientCode).ToArray())
                order.KillOrder(Owner, Reason);
        }

        /// <summary>
        /// Возвращает копию Айсберг или Лесенка заявки
        /// </summary>
        public static IAlgoOrder GetAlgoOrder(long OrderNumber)
        {
            IAlgoOrderExtended order = AlgoOrders.SingleOrDefault(a => a.OrderNum == OrderNumber && a.State == OrderState.Active);
            // Returns null when no active order has this number.
            return (IAlgoOrder)order?.Clone();
        }

        /// <summary>
        /// Возвращает активные заявки выбранного типа
        /// </summary>
        /// <param name="SInfo">Бумага</param>
        /// <param name="OrderType">Тип алготрейдинга</param>
        /// <returns></returns>
        public static IAlgoOrder[] GetActiveAlgoOrders(ISecInfo SInfo, AlgoOrderType OrderType)
        {
            // Results are Clone results, so callers do not get the registered objects.
            return AlgoOrders.Where(a => a.State == OrderState.Active && a.OrderType == OrderType && a.SecCode == SInfo.SecCode && a.ClassCode == SInfo.ClassCode && a.Account == SInfo.Account && a.ClientCode == SInfo.ClientCode).Select(o => (IAlgoOrder)o.Clone()).ToArray();
        }


        /// <summary>
        /// Возвращает все активные заявки
        /// </summary>
        /// <param name="SInfo">Бумага</param>
        /// <returns></returns>
        public static IAlgoOrder[] GetActiveAlgoOrders(ISecInfo SInfo) 
        {
            // Same filter as the typed overload, without the algo-type condition.
            return AlgoOrders.Where(a => a.State == OrderState.Active && a.SecCode == SInfo.SecCode && a.ClassCode == SInfo.ClassCode && a.Account == SInfo.Account && a.ClientCode == SInfo.ClientCode).Select(o => (IAlgoOrder)o.Clone()).ToArray();
        }


        /// <summary>
        /// Рассчитывает средневзвешенную цену заявки
        /// </summary>
        public static decimal CalculateAveragePrice(decimal StepPrice, IAlgoOrderPart[] Parts)
        {

            // A zero step or an empty array returns 0 instead of dividing by zero.
            if (StepPrice == 0 || Parts.Length == 0)
                return 0;

            int Quantity = Parts.Sum(a => a.Quantity);
            // Parts that sum to zero lots would otherwise divide by zero.
            if (Quantity == 0)
                return 0;

            // Weighted mean rounded down to the price step. For example, step 0.5 with parts (100,
            // 3) and (101, 1) gives 401 / 4 = 100.25, then 100.25 / 0.5 = 200.5, floored to 200,
            // times 0.5 = 100.0.
            return Math.Floor(Parts.Sum(a => a.Price * a.Quantity) / Quantity / StepPrice) * StepPrice;
        }

        /// <summary>
        /// Рассчитывает заявки иперберга
        /// </summary>
        public static IAlgoOrderIcebergPart[] CalculateIcebergParts(ISecInfo SInfo, Operation Operation, decimal Price, int Quantity, int IcebergVisibleQuantity, decimal IcebergLotsScatter, decimal IcebergPricesScatter, int CompletedQuantity = 0)
        {
            // Parts start at CompletedQuantity, so a partly filled iceberg is re-split over the
            // remaining volume only. With a zero visible quantity and no scatter, the loop never
            // advances, so callers must pass a positive visible quantity.
            List<IAlgoOrderIcebergPart> Parts = new List<IAlgoOrderIcebergPart>();

            //Рандомайзер
            Random rnd = new Random();

            //Рассчитывем заявки айсберга с учетом рандома
            for (int i = CompletedQuantity; i < Quantity;)
            {
                //последний лот в случае остатка решеток
                //или разбивка объема
                //или фиксированный объем
                int PartQuantity = i + IcebergVisibleQuantity >= Quantity ? Quantity - i :
                        IcebergLotsScatter == 0 ? IcebergVisibleQuantity :
                        Math.Max(1, IcebergVisibleQuantity - Convert.ToInt32(Math.Round(IcebergVisibleQuantity * (decimal)rnd.Next(0, Convert.ToInt32(IcebergLotsScatter * 100)) / 100) / 100));

                //Проскальзывание цены на % от цены
                decimal CalculatedPrice = CalculateIcebergPrice(SInfo, rnd, Operation, Price, IcebergPricesScatter);

                // Part size rule: the remainder ends the split; otherwise the visible size is cut
                // by a random share of up to IcebergLotsScatter percent, never below 1. For
                // example, quantity 10, visible 4 and no scatter give parts 4, 4 and 2. With
                // scatter 50 and a draw of 2500, the cut is round(4 * 25) / 100 = 1, so the part
                // is 3.
                Parts.Add(new AlgoOrderIcebergPart(CalculatedPrice, PartQuantity));

                // The loop advances by the part actually produced, so the parts sum exactly to
                // Quantity minus CompletedQuantity.
                i += PartQuantity;
            }

            return Parts.ToArray();
        }

        /// <summary>
        /// Рассчитывает цвену для заявки иперберга
        /// </summary>
        public static decimal CalculateIcebergPrice(ISecInfo SInfo, Random Rnd, Operation Operation, decimal Price, decimal IcebergPricesScatter)
        {
            // The security is looked up again for every part. An unknown security or a zero step
            // leaves the price unchanged.
            ISecurityInfo secInfo = ConnectorHelper.Connector.getSecurityInfo(SInfo.ClassCode, SInfo.SecCode);
            if(secInfo == null || secInfo.StepPrice == 0)
                return Price;

            // The offset is a random fraction of up to IcebergPricesScatter percent of the price,
            // floored to the step. It lowers buy prices and raises sell prices. For example, price
            // 100, scatter 1, a draw of 50 and step 0.1 give 100 / 100 * 0.5 = 0.5, so a buy goes
            // in at 99.5 and a sell at 100.5.
            return IcebergPricesScatter == 0 ? Price : Price - (Operation == Operation.Buy ? 1 : -1) * Math.Floor(Price / 100 * (Rnd.Next(0, Convert.ToInt32(IcebergPricesScatter * 100)) / (decimal)100) / secInfo.StepPrice) * secInfo.StepPrice;
        }

        /// <summary>
        /// Рассчитывает заявки лесенки
        /// </summary>
        public static IAlgoOrderLadderPart[] CalculateLadderParts(decimal StepPrice, Operation Operation, decimal Price, int Quantity,int LadderFirstLevelQuantity, decimal LadderLotsMultiplierValue, LadderLotsMultiplierType LadderLotsMultiplierType, decimal LadderStepValue, AlgoOrderUnit LadderStepUnits, decimal LadderOrdersIndentValue, AlgoOrderUnit LadderOrdersIndentUnits, LadderDirection Direction, int CompletedQuantity = 0, int PrevQuantity = 0)
        {
            List<IAlgoOrderLadderPart> Parts = new List<IAlgoOrderLadderPart>();

            // A zero price step yields no parts, because the step and indent are divided by it.
            if (StepPrice == 0)
                return Parts.ToArray();

            //Рассчитываем шаг
            decimal Step = LadderStepUnits == AlgoOrderUnit.Percent ? Price * LadderStepValue / 100 :
                                LadderStepValue;
            // The step is floored to whole price steps. A percent step smaller than one price step
            // becomes 0, which puts every level at the same price.
            Step = Math.Floor(Step / StepPrice) * StepPrice;

            //Рассчитывемы заявки лесенки с учетом шага и выравнивания
            decimal CalcPrice = Price;
            // The loop can stop before Quantity is reached when the level size falls to zero or
            // below. With the subtractive and proportional rules, the ladder may therefore cover
            // less than the full volume.
            for (int i = CompletedQuantity; i < Quantity;)
            {
                int qty;
                // Only the very first level of a fresh order uses LadderFirstLevelQuantity. When
                // CompletedQuantity is above zero, the first new level is derived from
                // PrevQuantity, so callers recalculating a partly filled ladder must pass the last
                // level size.
                if (i == 0)
                {
                    // A first level of zero or less ends the loop at once and gives an empty
                    // ladder.
                    qty = LadderFirstLevelQuantity;
                }
                else
                {
                    switch (LadderLotsMultiplierType)
                    {
                        // Each level is the previous size minus the value. For example, first
                        // level 4 and value 1 give 4, 3, 2, 1.
                        case LadderLotsMultiplierType.SubtractiveTheDifference:
                            qty = Convert.ToInt32(Math.Round(PrevQuantity - LadderLotsMultiplierValue));
                            break;
                        // Each level is the previous size plus the value.
                        case LadderLotsMultiplierType.AdditiveTheDifference:
                            qty = Convert.ToInt32(Math.Round(PrevQuantity + LadderLotsMultiplierValue));
                            break;
                        // Each level is the previous size times the value, rounded up. For
                        // example, 3 times 1.5 gives 5.
                        case LadderLotsMultiplierType.Proportion:
                            qty = Convert.ToInt32(Math.Ceiling(PrevQuantity * LadderLotsMultiplierValue));
                            break;
                        // Unknown types fall back to the subtractive rule.
                        default:
                            qty = Convert.ToInt32(Math.Round(PrevQuantity - LadderLotsMultiplierValue));
                            break;
                    }
                }

                //если объем =< 0 то его выходим из цикла
                if (qty <= 0)
                    break;

                // The unclipped size is kept as the base for the next level, even when this level
                // gets clipped below.
                PrevQuantity = qty;

                //Корректируем на последний неполный уровень
                decimal CalculatedPrice = CalculateLadderPrice(StepPrice, Operation, CalcPrice, LadderOrdersIndentValue, LadderOrdersIndentUnits);

                // The last level is clipped to the remaining volume. For example, quantity 8 with
                // levels 4, 3, 2 gives 4, 3, 1. The order price is the level shifted by the
                // indent, and the raw level is stored alongside it.
                Parts.Add(new AlgoOrderLadderPart(CalculatedPrice, i + qty > Quantity ? Quantity - i : qty, CalcPrice));
                // Increasing moves buy levels up and sell levels down; Decreasing does the
                // opposite. For example, buy at 100 with step 2 and Increasing gives levels 100,
                // 102, 104.
                CalcPrice = CalcPrice + Step * (Operation == Operation.Buy ? 1 : -1) * (Direction == LadderDirection.Increasing ? 1 : -1);
                i += qty;
            }

            return Parts.ToArray();
        }

        /// <summary>
        /// Рассчитывает цену для заявки лесенки
        /// </summary>
        public static decimal CalculateLadderPrice(decimal StepPrice, Operation Operation, decimal level, decimal LadderOrdersIndentValue, AlgoOrderUnit LadderOrdersIndentUnits)
        {
            //минимальный отступ
            decimal Indent = LadderOrdersIndentUnits == AlgoOrderUnit.Percent ? level * LadderOrdersIndentValue / 100 :
                                LadderOrdersIndentValue;
            // The indent is floored to whole price steps, and StepPrice must not be zero.
            // CalculateLadderParts checks this before it calls here.
            Indent = Math.Floor(Indent / StepPrice) * StepPrice;
            // Buys are placed below the level and sells above it, never below one price step. For
            // example, level 100 with a 0.5 percent indent and step 0.1 gives 99.5 for a buy and
            // 100.5 for a sell.
            return Math.Max(StepPrice, level - Indent * (Operation == Operation.Buy ? 1 : -1));
        }
    }
}
