/*
 * Simulates a broker connector for the strategy tester, trading one instrument of a history.
 * UpdateData stores each history tick, and UpdateStopOrders and UpdateOrders then match stop
 * orders and orders against that stored tick. GetCapital returns the account equity for each bar.
 * Orders, stop orders, trades, transaction replies and the position are kept in in-memory lists
 * owned by this object, and Cash tracks money, so equity is Cash plus position × last price ×
 * PointValue. Every order action raises its events synchronously before returning, and most
 * getters answer only for the configured account and instrument. Chart and indicator queries stop
 * at the current bar and replace that bar with one built from the ticks seen so far. Until the
 * first UpdateData, Price and Candle are null, so nothing fills and price queries return zeros or
 * empty arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IxriLia.StrategyTester;
using StrategyInterface;
using CandleInterval = QuikLuaConnector.DataStructures.CandleInterval;
using static IxriLia.Connector.TradeEmulator;

namespace IxriLia.Connector
{
    /// <summary>
    /// Коннектор тестера стратегий: исполняет заявки и стоп-заявки одного инструмента по истории
    /// (TesterData) так же, как TradeEmulator по текущим ценам терминала, и ведет капитал счета.
    /// Заявки, стоп-заявки, сделки, позиция и комиссии - типы и расчеты TradeEmulator.
    /// События вызываются сразу, очередь вызовов модулей ведет Tester.
    /// </summary>
    public class TestEmulator : IConnectorAdapter
    {
        #region Переменные
        /// <summary>
        /// Supplies the account, client, class and security codes and the exchange type. AddTrade
        /// also passes it to getFuturesHolding and getDepoEx as the security description for the
        /// events it raises.
        /// </summary>
        private readonly ISettingsExtended Settings;
        /// <summary>
        /// The history under test: price step, scale, security code, candles and indicator series.
        /// Every rounding and slippage in this class is measured in its StepPrice.
        /// </summary>
        private readonly TesterData Data;
        /// <summary>
        /// Tester options: start capital, fill price types and slippages in price steps, stock lot
        /// size, futures step cost and initial margin.
        /// </summary>
        private readonly TesterConfig Config;
        /// <summary>
        /// Commission rates built from the settings, with separate exchange and broker rates for
        /// opening and closing trades.
        /// </summary>
        private readonly CommissionsInfo Commissions;
        /// <summary>
        /// The only position this connector keeps. It changes only through OnTradeUpdate in
        /// AddTrade, and getters hand out clones of it.
        /// </summary>
        private readonly PositionInfo Position;
        /// <summary>
        /// Derived from the account in the constructor and passed on by the sec-info overloads of
        /// getFuturesHolding and getDepoEx.
        /// </summary>
        private readonly string FirmId;
        /// <summary>Стоимость одного пункта цены за один лот (контракт)</summary>
        private readonly decimal PointValue;

        /// <summary>
        /// Holds each NEW_ORDER, NEW_STOP_ORDER, KILL_ORDER and KILL_STOP_ORDER record written by
        /// AddTransaction. Orders placed by a stop order reuse that stop order's transaction id and
        /// add no entry here.
        /// </summary>
        private readonly List<TransactionReply> Transactions = new List<TransactionReply>();
        /// <summary>
        /// Holds orders placed here in every state. UpdateOrders fills only Active ones, and
        /// getters return clones, so callers cannot change the stored state.
        /// </summary>
        private readonly List<Order> Orders = new List<Order>();
        /// <summary>
        /// UpdateOrders also scans this list by TransId to tell whether an order came from a stop
        /// order.
        /// </summary>
        private readonly List<StopOrder> StopOrders = new List<StopOrder>();
        /// <summary>
        /// Trades in execution order; a position reversal adds two entries for one order.
        /// </summary>
        private readonly List<Trade> Trades = new List<Trade>();
        /// <summary>
        /// Holds one equity value per bar. AddCapital writes it when the bar changes, and
        /// GetCapital writes it for the last bar.
        /// </summary>
        private readonly List<StatementCapital> Capital = new List<StatementCapital>();

        /// <summary>Денежные средства: стартовый капитал плюс продажи минус покупки и комиссии</summary>
        private decimal Cash;
        /// <summary>
        /// NextTransId pre-increments this, so ids start at 1 and one counter serves orders, stop
        /// orders and kill requests.
        /// </summary>
        private long lastTransId;
        /// <summary>
        /// Time of the current tick, starting at the history's begin date. It stamps new orders and
        /// trades, drives stop order expiry and bounds chart queries.
        /// </summary>
        private DateTime Time;
        /// <summary>
        /// The history bar passed with the last tick. It is null until the first UpdateData, which
        /// several getters treat as no data yet.
        /// </summary>
        private ICandleInfo Candle;
        /// <summary>
        /// Last, bid and offer of the current tick. It is null until the first tick, so both Update
        /// methods do nothing before it.
        /// </summary>
        private ILastPriceInfo Price;
        /// <summary>Максимум и минимум формирующегося бара по уже пройденным тикам</summary>
        private decimal High, Low;
        #endregion

        #region События
        /// <summary>
        /// Handlers run synchronously in the middle of order processing, so a handler that places
        /// orders adds to the lists being processed; the processing loops therefore iterate over
        /// array copies.
        /// </summary>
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
        #endregion

        /// <summary>
        /// Sets up commissions, the firm code, an empty position, the point value, cash equal to
        /// start capital and the clock at the history's start. No bar or tick exists until
        /// UpdateData is called.
        /// </summary>
        public TestEmulator(ISettingsExtended Settings, TesterData Data, TesterConfig Config)
        {
            this.Settings = Settings;
            this.Data = Data;
            this.Config = Config;
            Commissions = new CommissionsInfo(Settings);
            // The firm code is the emulator firm prefix plus the account with the emulator account
            // prefix removed.
            FirmId = EMUFIRM_PREFIX + Settings.Account.Replace(EMUACC_PREFIX, string.Empty);
            // Futures positions carry an empty client code and stock positions the configured one;
            // the starting quantity is 0.
            Position = new PositionInfo(Settings.Account, IsFORTS ? string.Empty : Settings.ClientCode, Settings.ClassCode, Settings.SecCode, FirmId, 0);
            // Money value of one price point per lot. For futures it is step cost / price step,
            // e.g. step cost 6.5 and step 10 give 0.65, falling back to 1 if either is not
            // positive. For stocks it is the lot size, at least 1, so with lot 10 a 1-point move
            // is worth 10 per lot.
            PointValue = IsFORTS ? (Data.StepPrice > 0 && Config.FORTS_StepCost > 0 ? Config.FORTS_StepCost / Data.StepPrice : 1) : Math.Max(1, Config.MICEX_LotSize);
            // Capital starts entirely in cash; AddCapital and CalcBuySell add the position's value
            // on top.
            Cash = Config.StartUpCapital;
            Time = Data.BeginDate;
        }

        /// <summary>
        /// Selects futures rules (margin, step cost) or stock rules (lot size) throughout the
        /// class.
        /// </summary>
        private bool IsFORTS => Settings.Exchange == ExchangeType.FORTS;

        #region Управление тестером
        /// <summary>
        /// Новый тик истории. При смене бара в капитал записывается оценка счета на конец прошлого бара.
        /// </summary>
        public void UpdateData(DateTime Time, ICandleInfo Candle, ILastPriceInfo Price)
        {
            // The finished bar's equity is written before the fields are overwritten, so
            // AddCapital still sees the old bar's date and the old tick's last price. The first
            // tick writes nothing.
            if (this.Candle != null && this.Candle.DateTime != Candle.DateTime)
            {
                AddCapital();
            }
            // On the first tick and on each new bar, the running high and low restart from this
            // tick's last price, so they cover only ticks of the forming bar.
            if (this.Candle == null || this.Candle.DateTime != Candle.DateTime)
            {
                High = Low = Price.LastPrice;
            }
            // Assigned after the bar checks, because those checks compare against the previous
            // tick's bar.
            this.Time = Time;
            this.Candle = Candle;
            this.Price = Price;
            // These extremes feed getParam High/Low and the forming bar built by Candles. For
            // example, ticks 100, 103, 99 in one bar leave High 103 and Low 99.
            High = Math.Max(High, Price.LastPrice);
            Low = Math.Min(Low, Price.LastPrice);
        }

        /// <summary>Все сделки теста</summary>
        public ITrade[] getTrades(bool all) => Trades.ToArray();

        /// <summary>Капитал по барам, включая последний бар</summary>
        public StatementCapital[] GetCapital()
        {
            // Adds the forming bar only when it is not already the last entry, so repeated calls
            // for the same bar add it once. With no tick yet, the list is returned as it is.
            if (Candle != null && (Capital.Count == 0 || Capital.Last().Date != Candle.DateTime))
            {
                AddCapital();
            }
            return Capital.ToArray();
        }

        private void AddCapital()
        {
            // Equity is Cash + quantity × last price × PointValue, and a short quantity is
            // negative so it subtracts. With no commissions: 100,000 start, buy 2 lots at 100 with
            // PointValue 10 leaves cash 98,000; at last 105, equity is 98,000 + 2×105×10 =
            // 100,100.
            Capital.Add(new StatementCapital(Candle.DateTime, Cash + Position.Quantity * Price.LastPrice * PointValue));
        }

        /// <summary>
        /// Исполнение активных заявок по цене тика, по правилам TradeEmulator: покупка - когда цена
        /// опустилась до цены заявки, продажа - когда поднялась. Цена исполнения задается типом цены
        /// (рыночная, цена заявки или значение ценового индикатора) и проскальзыванием в шагах цены.
        /// </summary>
        public void UpdateOrders()
        {
            // Nothing can fill before the first tick.
            if (Price == null) return;
            // Iterates a copy so event handlers that place orders during the pass do not break the
            // loop. Orders added now are first checked on the next call.
            foreach (Order O in Orders.Where(a => a.State == OrderState.Active).ToArray())
            {
                bool buy = O.Operation == Operation.Buy;
                // This is the limit fill test: a buy at 100 fills once last is 100 or lower, and a
                // sell at 100 once last is 100 or higher.
                if (buy ? Price.LastPrice <= O.Price : Price.LastPrice >= O.Price)
                {
                    // An order counts as closing when it goes against the current position, i.e. a
                    // buy while short or a sell while long. A reversing order counts as closing
                    // here, although AddTrade later splits it. The result selects the price type
                    // and slippage.
                    bool is_close = buy ? Position.Quantity < 0 : Position.Quantity > 0;
                    // Price type 1 uses the order's own price. A valid index of 2 or more names an
                    // indicator curve in OpenPriceList. Anything else uses the market rules in
                    // FillPrice.
                    int type = is_close ? Config.ClosePriceType : Config.OpenPriceType;
                    // Orders created by Fire, and linked orders created with a stop order, carry
                    // that stop order's TransId, so both get stop slippage.
                    bool from_stop = StopOrders.Any(a => a.TransId == O.TransID);
                    // Slippage is set in price steps, e.g. 2 steps with StepPrice 0.01 give 0.02.
                    decimal slippage = (from_stop ? Config.StopPriceSlippage : is_close ? Config.ClosePriceSlippage : Config.OpenPriceSlippage) * Data.StepPrice;
                    // Slippage moves the price against the trader, up for buys and down for sells.
                    // For example, a sell filled at 250.00 with 0.02 slippage trades at 249.98.
                    decimal price = FillPrice(O, type) + (buy ? slippage : -slippage);

                    // State and balance are set before AddTrade and the events, so handlers
                    // already see the order complete. The whole quantity fills at once, never in
                    // part.
                    O.State = OrderState.Complete;
                    O.Balance = 0;
                    AddTrade(O, price);
                    // False marks an update of an existing order; true is passed only when an
                    // order is first placed.
                    OnOrder?.Invoke((Order)O.Clone(), false);

                    // Filling the limit order of a WithLinkedLimitOrder stop order ends that stop
                    // order.
                    if (O.IsLinkedOrder)
                    {
                        // SingleOrDefault expects at most one active stop order linked to this
                        // order number and throws if there are more.
                        StopOrder so = StopOrders.SingleOrDefault(a => a.CoOrderNum == O.OrderNum && a.State == OrderState.Active);
                        if (so != null)
                        {
                            so.State = OrderState.Complete;
                            so.CanceledBecauseLinkedOrderIsExecuted = true;
                            OnStopOrder?.Invoke((StopOrder)so.Clone(), false);
                        }
                    }
                }
                // An order still active after its first pass is marked as resting, so FillPrice
                // stops giving it the bid or offer on later ticks.
                if (O.State == OrderState.Active && !O.IsLimitOrder)
                {
                    O.IsLimitOrder = true;
                }
            }
        }

        /// <summary>Цена исполнения заявки для выбранного типа цены</summary>
        private decimal FillPrice(Order O, int type)
        {
            bool buy = O.Operation == Operation.Buy;
            // Open and close price types both index this one list.
            var list = Config.OpenPriceList;
            // Indexes outside 2..Count-1 skip to the market rules below.
            if (type >= 2 && type < list.Count)
            {
                // A missing indicator or value, an out-of-range curve, or an absent or
                // non-positive value all fall through to the market rules.
                var ind = Data.Indicators.FirstOrDefault(a => a.Id == list[type].IndicatorId);
                // Takes the latest value at or before the current bar and never a later one.
                var v = ind?.Values.LastOrDefault(a => a.DateTime <= Candle.DateTime);
                if (v != null && list[type].Curve < v.Length && v.Values[list[type].Curve].DoesExist && v[list[type].Curve] > 0)
                {
                    return v[list[type].Curve];
                }
            }
            // Type 1 fills exactly at the order's price, before slippage.
            if (type == 1)
            {
                return O.Price;
            }
            // Как в TradeEmulator: новая заявка исполняется по лучшей встречной цене, если она не хуже цены заявки
            if (buy)
                return Price.Offer <= O.Price && !O.IsLimitOrder ? Price.Offer : Math.Min(O.Price, Price.LastPrice);
            // For a sell, a new order fills at the bid when bid ≥ its price; otherwise it fills at
            // max(order price, last), which under UpdateOrders' fill test is the last price. Buys
            // mirror this above: a new buy at 100 with offer 99.5 fills at 99.5, and a resting buy
            // at 100 fills at 98 when last drops to 98.
            return Price.Bid >= O.Price && !O.IsLimitOrder ? Price.Bid : Math.Max(O.Price, Price.LastPrice);
        }

        /// <summary>
        /// Срабатывание стоп-заявок по цене тика, по правилам TradeEmulator (стоп-лимит, тейк-профит
        /// с отступом и защитным спредом, связанная заявка)
        /// </summary>
        public void UpdateStopOrders()
        {
            // No stop order can trigger before the first tick.
            if (Price == null) return;
            decimal last = Price.LastPrice;
            // Iterates a copy because Fire and KillLinkedOrder add orders and raise events inside
            // the loop.
            foreach (StopOrder O in StopOrders.Where(a => a.State == OrderState.Active).ToArray())
            {
                // Expired stop orders are rejected before any trigger check, and their linked
                // limit order, if any, is killed.
                if (O.Expiry < Time)
                {
                    O.State = OrderState.Rejected;
                    OnStopOrder?.Invoke((StopOrder)O.Clone(), false);
                    KillLinkedOrder(O);
                    continue;
                }
                // While the order trails after its take price was reached, the highest and lowest
                // last prices since then are kept on the stop order.
                if (O.MinMaxCalculation)
                {
                    if (last > O.MaxTakePrice) O.MaxTakePrice = last;
                    if (last < O.MinTakePrice) O.MinTakePrice = last;
                }
                bool buy = O.Operation == Operation.Buy;
                // Для покупки тейк-профит достигнут, когда цена опустилась до тейк-цены, для продажи - поднялась
                bool take_reached = O.StopOrderType != StopOrderType.WithLinkedLimitOrder && O.TakePrice != 0 && (buy ? last <= O.TakePrice : last >= O.TakePrice);
                // With no offset, the take profit fires on the same tick the take price is
                // reached.
                if (take_reached && O.Offset == 0)
                {
                    // Лимитная заявка с запасом 0.5% в сторону исполнения
                    decimal price = Math.Floor(O.TakePrice * (buy ? 1.005m : 0.995m) / Data.StepPrice) * Data.StepPrice;
                    Fire(O, price);
                }
                else if (take_reached && !O.MinMaxCalculation)
                {
                    // On the first tick past the take price with an offset set, trailing starts
                    // from this price and the event reports it; nothing fires yet.
                    O.MinMaxCalculation = true;
                    O.MaxTakePrice = last;
                    O.MinTakePrice = last;
                    OnStopOrder?.Invoke((StopOrder)O.Clone(), false);
                }
                else if (O.MinMaxCalculation && RoundToStep((O.OffsetIsPercent ? (buy ? O.MinTakePrice : O.MaxTakePrice) / 100 * O.Offset : O.Offset)) <= (buy ? last - O.MinTakePrice : O.MaxTakePrice - last))
                {
                    // The branch fires when the rebound from the extreme reaches the offset: max −
                    // last for a sell, last − min for a buy. A percent offset is taken of that
                    // extreme and rounded to the step. For a sell with take 110, offset 1 and step
                    // 0.1: price hits 110 (tracking starts), rises to 112, then falls to 111. The
                    // rebound is 1 ≥ 1, so with spread 0.2 the limit is placed at 110.8.
                    decimal spr = RoundToStep(O.SpreadIsPercent ? last / 100 * O.Spread : O.Spread);
                    // Trailing ends once the order fires.
                    O.MinMaxCalculation = false;
                    Fire(O, buy ? last + spr : last - spr);
                }
                else if (O.StopPrice != 0 && (buy ? last >= O.StopPrice : last <= O.StopPrice))
                {
                    // The stop side is checked only when no take branch applied on this tick: a
                    // buy triggers at last ≥ stop, a sell at last ≤ stop. For
                    // WithLinkedLimitOrder, the resting limit order is killed first so it can no
                    // longer fill.
                    if (O.StopOrderType == StopOrderType.WithLinkedLimitOrder)
                    {
                        KillLinkedOrder(O);
                    }
                    // A stop trigger places a limit order at the stop order's own price, with no
                    // rounding.
                    Fire(O, O.Price);
                }
            }
        }

        /// <summary>Стоп-заявка исполнена: выставляется заявка с ее номером транзакции</summary>
        private void Fire(StopOrder O, decimal price)
        {
            // Marked complete before placing the order, so the stop order is done even when
            // NewOrder rejects the price and returns null.
            O.State = OrderState.Complete;
            // Passing the stop order's TransId makes NewOrder skip the transaction record and lets
            // UpdateOrders recognise the order as stop-born. The new order raises its own OnOrder
            // first and fills only when UpdateOrders next runs.
            var order = NewOrder(O.Account, O.ClientCode, O.ClassCode, O.SecCode, O.Operation, price, O.Quantity, TransOwner.Strategy, string.Empty, null, O.TransId);
            if (order != null)
            {
                // The event below then carries the number of the order this stop order produced.
                O.LinkedOrder = order.OrderNum;
            }
            OnStopOrder?.Invoke((StopOrder)O.Clone(), false);
        }

        private void KillLinkedOrder(StopOrder O)
        {
            // Only WithLinkedLimitOrder stop orders that received a linked order have one to kill.
            if (O.StopOrderType == StopOrderType.WithLinkedLimitOrder && O.CoOrderNum != 0)
            {
                // A linked order that is already filled or killed is left as it is.
                Order linked = Orders.SingleOrDefault(a => a.OrderNum == O.CoOrderNum && a.State == OrderState.Active);
                if (linked != null)
                {
                    linked.State = OrderState.Killed;
                    OnOrder?.Invoke((Order)linked.Clone(), false);
                }
            }
        }

        /// <summary>
        /// Rounds to the nearest step using Math.Round's default to-even midpoints: 0.25 with step
        /// 0.1 gives 0.2, while 0.35 gives 0.4. A non-positive step returns the value unchanged.
        /// </summary>
        private decimal RoundToStep(decimal value) => Data.StepPrice > 0 ? Math.Round(value / Data.StepPrice) * Data.StepPrice : value;

        /// <summary>
        /// Сделка по заявке. Как в TradeEmulator, переворот позиции записывается двумя сделками:
        /// закрывающей и открывающей, каждая со своей комиссией.
        /// </summary>
        private void AddTrade(Order O, decimal price)
        {
            // Signed positions before and after the fill: buys add, sells subtract.
            int old_pos = Position.Quantity;
            int new_pos = old_pos + (O.Operation == Operation.Buy ? O.Quantity : -O.Quantity);
            // A sign flip is a reversal. For example, long 3 and sell 5 gives −2, recorded as a
            // closing trade of 3 then an opening trade of 2, both at the same price with their own
            // commission rates.
            if (new_pos < 0 && old_pos > 0 || new_pos > 0 && old_pos < 0)
            {
                AddTrade(O, price, Math.Abs(old_pos), true);
                AddTrade(O, price, Math.Abs(new_pos), false);
            }
            else
            {
                // Otherwise there is one trade. It closes when it reduces the position (selling 2
                // from long 5) and opens when starting from flat or adding.
                bool is_close = (O.Operation == Operation.Buy && old_pos < 0) || (O.Operation == Operation.Sell && old_pos > 0);
                AddTrade(O, price, O.Quantity, is_close);
            }
        }

        private void AddTrade(Order O, decimal price, int qty, bool is_close)
        {
            // Trade value in money is price × lots × PointValue, e.g. 250 × 2 × 10 = 5,000.
            decimal volume = price * qty * PointValue;
            // Closing trades use the close rates and all others the open rates;
            // CalculateCommission comes from TradeEmulator.
            decimal exchange = CalculateCommission(Commissions, qty, volume, is_close ? Commissions.USR_ExchangeCommissionClose : Commissions.USR_ExchangeCommissionOpen);
            decimal broker = CalculateCommission(Commissions, qty, volume, is_close ? Commissions.USR_BrokerCommissionClose : Commissions.USR_BrokerCommissionOpen);
            Trade t = new Trade(O.OrderNum, O.TransID, price, O.Operation, qty, volume, O.Account, O.ClientCode, O.ClassCode, O.SecCode, 0, exchange, 0, broker, Time);
            Trades.Add(t);
            // Sales add the trade value to cash and purchases subtract it; both pay exchange and
            // broker commission. This keeps Cash plus position value equal to equity.
            Cash += (O.Operation == Operation.Sell ? volume : -volume) - exchange - broker;
            // The position is updated before any event, so handlers and getters such as
            // AveragePrice and getDepoEx already see the new quantity.
            Position.OnTradeUpdate(t);
            OnTrade?.Invoke(t);
            OnPositionChanged?.Invoke((PositionInfo)Position.Clone());
            // After each trade, the futures holding or the stock depo limit is raised, built from
            // the updated position.
            if (IsFORTS)
                OnFuturesClientHolding?.Invoke(getFuturesHolding(Settings));
            else
                OnDepoLimit?.Invoke(getDepoEx(Settings));
        }
        #endregion

        #region Состояние
        /// <summary>
        /// Always reports connected and complete. Start and Stop do nothing, and time moves only
        /// through UpdateData.
        /// </summary>
        public global::Connector.ConnectorState ConnectorState => global::Connector.ConnectorState.Connected;
        public bool IsCompleteAdding => true;
        public bool IsTerminalConnected => true;
        public bool IsServerTimeReceived => true;
        /// <summary>
        /// Server time is the time of the current history tick.
        /// </summary>
        public DateTime ServerDateTime => Time;
        public void Start() { }
        public void Stop() { }
        #endregion

        #region Данные инструмента
        /// <summary>
        /// Only the configured class and security code are known; other instruments get zero, null
        /// or empty answers.
        /// </summary>
        private bool IsOwn(string class_code, string sec_code) => class_code == Settings.ClassCode && sec_code == Settings.SecCode;

        public string[] getClassesList(TradeMode Mode) => new[] { Settings.ClassCode };
        /// <summary>
        /// Only the configured class has a security, and it has only one.
        /// </summary>
        public string[] getClassSecurities(TradeMode Mode, string ClassCode) => ClassCode == Settings.ClassCode ? new[] { Settings.SecCode } : new string[0];

        /// <summary>Параметры инструмента по текущему тику истории и настройкам тестера</summary>
        public T getParam<T>(string class_code, string sec_code, SecurityParams param_name)
        {
            // Stays 0 for unlisted parameters, other instruments and before the first tick.
            object value = 0;
            if (IsOwn(class_code, sec_code) && Price != null)
            {
                switch (param_name)
                {
                    case SecurityParams.Last: value = Price.LastPrice; break;
                    case SecurityParams.Bid: value = Price.Bid; break;
                    case SecurityParams.Offer: value = Price.Offer; break;
                    // Open comes from the history bar, while High and Low come from the ticks seen
                    // so far.
                    case SecurityParams.Open: value = Candle.Open; break;
                    case SecurityParams.High: value = High; break;
                    case SecurityParams.Low: value = Low; break;
                    // Futures trade in single contracts; the stock lot size is at least 1.
                    case SecurityParams.LotSize: value = IsFORTS ? 1 : Math.Max(1, Config.MICEX_LotSize); break;
                    // For futures this returns the configured money cost of a step; for stocks it
                    // returns the history's price step.
                    case SecurityParams.StepPrice: value = IsFORTS ? Config.FORTS_StepCost : Data.StepPrice; break;
                    case SecurityParams.StepPriceCurrent: value = Config.FORTS_StepCost; break;
                    case SecurityParams.BuyDeposit:
                    case SecurityParams.SellDeposit:
                    case SecurityParams.InitialMargin:
                    // All four deposit and margin parameters report the same configured initial
                    // margin.
                    case SecurityParams.InitialMarginSell: value = Config.FORTS_InitialMargin; break;
                    case SecurityParams.TradingStatus:
                    case SecurityParams.SecSession:
                    // Trading status, session and status always report 1.
                    case SecurityParams.Status: value = 1; break;
                    case SecurityParams.SecCode: value = Settings.SecCode; break;
                    case SecurityParams.Classcode: value = Settings.ClassCode; break;
                }
            }
            // Convert.ChangeType throws when the value cannot become T, e.g. the security code
            // string requested as decimal.
            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// Returns null for other instruments, otherwise a new snapshot on each call.
        /// </summary>
        public ISecurityInfo getSecurityInfo(string class_code, string sec_code) => IsOwn(class_code, sec_code) ? new SecurityInfo(Data, IsFORTS ? 1 : Math.Max(1, Config.MICEX_LotSize)) : null;

        /// <summary>Сведения об инструменте тестера</summary>
        private class SecurityInfo : ISecurityInfo
        {
            public decimal StepPrice { get; }
            public int Scale { get; }
            public decimal LotSize { get; }
            public decimal FaceValue => 0;
            public int PriceUnit => 0;
            public string Name { get; }
            public string ShortName { get; }
            public SecurityInfo(TesterData Data, decimal LotSize)
            {
                StepPrice = Data.StepPrice;
                Scale = Data.Scale;
                this.LotSize = LotSize;
                // Name and short name are both the security code; FaceValue and PriceUnit are 0.
                Name = ShortName = Data.SecCode;
            }
        }

        /// <summary>
        /// There is no order book: level 2 quotes are null and L2 subscriptions report failure.
        /// </summary>
        public IQuoteL2 getQuoteLevel2(string class_code, string sec_code) => null;
        public bool SubscribeL2Quotes(string class_code, string sec_code) => false;
        public bool UnSubscribeL2Quotes(string class_code, string sec_code) => false;
        public bool ServerSubscribeL2Quotes(string class_code, string sec_code) => false;
        public bool IsSubscribedL2Quotes(string class_code, string sec_code) => false;
        /// <summary>
        /// Parameter subscriptions report success without doing anything.
        /// </summary>
        public bool SubscribeOnParam(string class_code, string sec_code, SecurityParams[] @params) => true;
        public bool UnSubscribeOnParam(string class_code, string sec_code) => true;
        #endregion

        #region Графики
        /// <summary>Значения индикатора по текущий бар включительно, не больше Count последних</summary>
        public IIndicatorValueEx[] getIndicatorValues(string IndicatorID, int Count, out string Error)
        {
            // Fetches everything up to the tick time, then keeps the last Count values. With 10
            // values and Count 3, 7 are skipped. Count ≤ 0 gives an empty array, and Count above
            // the length gives all values.
            var values = getIndicatorValues(IndicatorID, DateTime.MinValue, Time, out Error);
            return values.Skip(Math.Max(0, values.Length - Count)).ToArray();
        }

        public IIndicatorValueEx[] getIndicatorValues(string indicator_id, DateTime from, DateTime to, out string error)
        {
            // Error holds a message for an unknown indicator id and is empty otherwise.
            var ind = Data.Indicators.FirstOrDefault(a => a.Id == indicator_id);
            error = ind == null ? $"Индикатор {indicator_id} не найден" : string.Empty;
            if (ind == null) return new IIndicatorValueEx[0];
            DateTime bar = Candle?.DateTime ?? DateTime.MinValue;
            // The bar limit hides values after the current bar even when to is later. Before the
            // first tick, the limit is DateTime.MinValue.
            return ind.Values.Where(a => a.DateTime >= from && a.DateTime <= to && a.DateTime <= bar).ToArray();
        }

        public int getIndicatorShift(string indicator_id, out string error)
        {
            var ind = Data.Indicators.FirstOrDefault(a => a.Id == indicator_id);
            error = ind == null ? $"Индикатор {indicator_id} не найден" : string.Empty;
            // An unknown indicator gives shift 0 along with the error.
            return ind?.Shift ?? 0;
        }

        /// <summary>Бары по текущий; текущий бар - по уже пройденным тикам (без заглядывания вперед)</summary>
        public ICandleInfo[] getPriceCandles(string indicator_id, int count, out string Error)
        {
            // Uses the same keep-the-last-count logic as getIndicatorValues.
            var candles = getPriceCandles(indicator_id, DateTime.MinValue, Time, out Error);
            return candles.Skip(Math.Max(0, candles.Length - count)).ToArray();
        }

        /// <summary>
        /// Пустой идентификатор - график цены истории: у стратегии сравнения BuyAndHold своих графиков нет
        /// </summary>
        public ICandleInfo[] getPriceCandles(string indicator_id, DateTime from, DateTime to, out string error)
        {
            // Any Price-type indicator id passes this check, but the bars returned always come
            // from the tested history's candles.
            error = string.IsNullOrEmpty(indicator_id) || Data.Indicators.Any(a => a.Id == indicator_id && a.Itype == IndicatorType.Price) ? string.Empty : $"График цены {indicator_id} не найден";
            // Returns empty on error or before the first tick.
            return error != string.Empty || Candle == null ? new ICandleInfo[0] : Candles(from, to);
        }

        private ICandleInfo[] Candles(DateTime from, DateTime to)
        {
            // Finished history bars in range must be strictly earlier than the current bar. The
            // current bar is replaced by one built from its open, the running high and low, the
            // last price as close and its volume. That bar is appended even when its time lies
            // outside from/to.
            return Data.Candles.Where(a => a.DateTime >= from && a.DateTime <= to && a.DateTime < Candle.DateTime)
                .Concat(new[] { new DataStructures.CandleInfo(Candle.DateTime, Candle.Open, High, Low, Price.LastPrice, Candle.Volume) }).ToArray();
        }

        /// <summary>
        /// The callback runs synchronously before the method returns, with the same bars as the
        /// array overload.
        /// </summary>
        public void getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<ICandleInfo[]> callback, CancellationToken cToken, Action<int> progress) => callback(getCandles(class_code, sec_code, from, to, interval));
        public void getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<ICandleInfo[]> callback) => callback(getCandles(class_code, sec_code, from, to, interval));
        /// <summary>
        /// Other instruments, or no tick yet, give an empty array.
        /// </summary>
        public ICandleInfo[] getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval) => IsOwn(class_code, sec_code) && Candle != null ? Candles(from, to) : new ICandleInfo[0];
        #endregion

        #region Счета и позиции
        /// <summary>
        /// Returns a clone for the configured account and instrument, matched on those only;
        /// otherwise an empty PositionInfo.
        /// </summary>
        public IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind) =>
            account == Settings.Account && IsOwn(class_code, sec_code) ? (IPositionInfo)Position.Clone() : new PositionInfo();
        public IPositionInfo getPosition(ISecInfo sec_info) => getPosition(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, sec_info.LimitKind);

        public IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code)
        {
            // Passes the totals bought and sold over every trade, the net position and its long
            // and short parts, margin = |position| × initial margin, and AveragePrice. For
            // example, −3 contracts with margin 5,000 give long 0, short 3 and margin 15,000.
            int pos = Position.Quantity;
            return new FuturesClientHolding(account, sec_code, 0, 0, 0, Trades.Where(t => t.Operation == Operation.Buy).Sum(t => t.Quantity), Trades.Where(t => t.Operation == Operation.Sell).Sum(t => t.Quantity),
                pos, pos > 0 ? pos : 0, pos < 0 ? -pos : 0, Math.Abs(pos) * Config.FORTS_InitialMargin, 0, 0, AveragePrice(), 0, 0, 0);
        }
        public IFuturesClientHolding getFuturesHolding(ISecInfo sec_info) => getFuturesHolding(FirmId, sec_info.Account, sec_info.SecCode);

        public IDepoLimit getDepoEx(string client_code, string account, string firmid, int limit_kind, string sec_code)
        {
            // Uses active orders only: the quantities waiting to sell and to buy, and their value
            // as price × quantity × PointValue, together with the current quantity and
            // AveragePrice.
            var active = Orders.Where(o => o.State == OrderState.Active).ToArray();
            return new DepoLimit(sec_code, account, client_code, 0, 0, Position.Quantity, 0,
                active.Where(o => o.Operation == Operation.Sell).Sum(o => o.Quantity), active.Where(o => o.Operation == Operation.Buy).Sum(o => o.Quantity),
                active.Where(o => o.Operation == Operation.Buy).Sum(o => o.Quantity * o.Price) * PointValue, active.Where(o => o.Operation == Operation.Sell).Sum(o => o.Quantity * o.Price) * PointValue, AveragePrice());
        }
        public IDepoLimit getDepoEx(ISecInfo sec_info) => getDepoEx(sec_info.ClientCode, sec_info.Account, FirmId, sec_info.LimitKind, sec_info.SecCode);

        /// <summary>Средняя цена позиции по сделкам с момента ее открытия</summary>
        private decimal AveragePrice()
        {
            // A flat position or no position trades gives 0.
            if (Position.Quantity == 0 || Position.Trades.Count == 0) return 0;
            // Sells add trade value and buys subtract it; dividing by quantity and PointValue and
            // taking the absolute value gives the price. For example, buys 1@100 and 1@102 with
            // PointValue 1 give −202 / 2 = −101, i.e. 101.
            return Math.Abs(Position.Trades.Sum(t => t.Value * (t.Operation == Operation.Sell ? 1 : -1)) / Position.Quantity / PointValue);
        }

        /// <summary>
        /// No money limits are kept: lists are empty, and single lookups return new objects holding
        /// only the keys passed in.
        /// </summary>
        public IMoneyLimit[] getMoney(string firm_id) => new IMoneyLimit[0];
        public IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind) => new MoneyLimit(firm_id, client_code, tag, curr_code, limit_kind);
        public IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode) => new FuturesLimit(firmid, account, limit_type, currcode);
        /// <summary>
        /// The configured account is the only trading account; getTradeAccount gives null for any
        /// other id.
        /// </summary>
        public ITradeAccountInfo[] getTradeAccounts(TradeMode Mode) => new ITradeAccountInfo[] { new TradeAccountInfo(Settings.Account) };
        public ITradeAccountInfo getTradeAccount(string account_id) => account_id == Settings.Account ? new TradeAccountInfo(Settings.Account) : null;
        /// <summary>
        /// No portfolio data exists here.
        /// </summary>
        public IPortfolioInfo getPortfolioInfo(string firm_id, string client_code, int limit_kind) => null;
        public IPortfolioInfoEx getPortfolioInfoEx(string firm_id, string client_code, int limit_kind) => null;

        /// <summary>Максимально доступное количество лотов на текущие средства</summary>
        public IMaxBuySell CalcBuySell(string class_code, string sec_code, string client_code, string account, decimal price, Operation operation, bool is_market = false)
        {
            // One lot costs the initial margin for futures, or price × PointValue for stocks.
            decimal lot = IsFORTS ? Config.FORTS_InitialMargin : price * PointValue;
            // Funds are current equity, valued at the last price or, before the first tick, at the
            // requested price.
            decimal funds = Cash + Position.Quantity * (Price?.LastPrice ?? price) * PointValue;
            // Lots = floor(funds / lot cost), never negative, and 0 when the cost is not positive;
            // buy and sell get the same number. For example, equity 100,000 at price 250 with
            // PointValue 10 costs 2,500 per lot, giving 40 lots.
            return new DataStructures.MaxBuySell(lot > 0 ? (int)Math.Max(0, Math.Floor(funds / lot)) : 0, 0);
        }
        public IMaxBuySell CalcBuySell(ISecInfo sec_info, decimal price, Operation operation, bool is_market = false) => CalcBuySell(sec_info.ClassCode, sec_info.SecCode, sec_info.ClientCode, sec_info.Account, price, operation, is_market);
        #endregion

        #region Заявки, сделки, транзакции
        /// <summary>
        /// Matched by account, class and security.
        /// </summary>
        public ITransactionReply[] getTransactions(string client_code, string account, string class_code, string sec_code) => Transactions.Where(t => t.Account == account && t.ClassCode == class_code && t.SecCode == sec_code).ToArray();
        public ITransactionReply[] getTransactions(ISecInfo sec_info, int last_seconds) => getTransactions(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        /// <summary>
        /// Transaction ids come from one counter, so at most one entry matches.
        /// </summary>
        public ITransactionReply getTransaction(string Account, long TransID) => Transactions.SingleOrDefault(a => a.Account == Account && a.TransID == TransID);

        /// <summary>
        /// Returns all trades of the test regardless of account.
        /// </summary>
        public ITrade[] getTrades(TradeMode Mode) => Trades.ToArray();
        public ITrade[] getTrades(string client_code, string account) => Trades.Where(a => a.Account == account).ToArray();
        public ITrade[] getTrades(string client_code, string account, string class_code, string sec_code) => Trades.Where(a => a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).ToArray();
        public ITrade[] getTrades(ISecInfo sec_info) => getTrades(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);

        /// <summary>
        /// Looks up by account and order number and returns a clone or null.
        /// </summary>
        public IOrder getOrder(string Account, long OrderNum) => (IOrder)Orders.SingleOrDefault(a => a.Account == Account && a.OrderNum == OrderNum)?.Clone();
        public IOrder[] getOrders(string client_code, string account, string class_code, string sec_code) => Orders.Where(a => a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).Select(a => (IOrder)a.Clone()).ToArray();
        public IOrder[] getOrders(ISecInfo sec_info) => getOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        /// <summary>
        /// Filters clones of the matching orders by state.
        /// </summary>
        public IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code) => getOrders(client_code, account, class_code, sec_code).Where(a => a.State == OrderState.Active).ToArray();
        public IOrder[] getActiveOrders(ISecInfo sec_info) => getActiveOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);

        public IStopOrder getStopOrder(string Account, long OrderNum) => (IStopOrder)StopOrders.SingleOrDefault(a => a.Account == Account && a.OrderNum == OrderNum)?.Clone();
        /// <summary>
        /// Stop orders are matched and cloned the same way as orders.
        /// </summary>
        public IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code) => StopOrders.Where(a => a.Account == account && a.ClassCode == class_code && a.SecCode == sec_code).Select(a => (IStopOrder)a.Clone()).ToArray();
        public IStopOrder[] getStopOrders(ISecInfo sec_info) => getStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        public IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code) => getStopOrders(client_code, account, class_code, sec_code).Where(a => a.State == OrderState.Active).ToArray();
        public IStopOrder[] getActiveStopOrders(ISecInfo sec_info) => getActiveStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);

        private long NextTransId() => ++lastTransId;

        /// <summary>
        /// Stores the reply and raises OnTransReply immediately, before the order or stop order
        /// itself exists.
        /// </summary>
        private void AddTransaction(Dictionary<string, string> prams, TransOwner Owner, string Info, object Tag)
        {
            var tr = new TransactionReply(prams, Owner, Info, Tag);
            Transactions.Add(tr);
            OnTransReply?.Invoke(tr);
        }

        /// <summary>
        /// Новая заявка, как TradeEmulator.SendOrder; заявка стоп-заявки (trans_id > 0) отдельной транзакции не пишет
        /// </summary>
        private Order NewOrder(string Account, string ClientCode, string ClassCode, string SecCode, Operation type, decimal price, int quantity, TransOwner Owner, string Info, object Tag, long trans_id = 0, bool IsLinkedOrder = false)
        {
            // An invalid quantity or price raises Error and places nothing; SendOrder then returns
            // 0.
            if (quantity <= 0 || price <= 0)
            {
                Error?.Invoke(this, new global::Connector.ErrorEventArgs($"Неверные параметры заявки, количество:{ quantity } цена:{ price }"));
                return null;
            }
            // Orders from stop orders reuse the stop order's id. Others get a new id, and their
            // NEW_ORDER transaction is written first.
            long t_id = trans_id > 0 ? trans_id : NextTransId();
            if (trans_id == 0)
            {
                AddTransaction(new Dictionary<string, string>() { { "TRANS_ID", t_id.ToString() }, { "OPERATION", type == Operation.Buy ? "B" : "S" }, { "ACCOUNT", Account }, { "CLIENT_CODE", ClientCode },
                    { "SECCODE", SecCode }, { "CLASSCODE", ClassCode }, { "ACTION", "NEW_ORDER" }, { "QUANTITY", quantity.ToString() } }, Owner, Info, Tag);
            }
            // The order starts with its full quantity as balance, stamped with the tick time.
            // Nothing fills here even at a marketable price; only UpdateOrders fills.
            Order order = new Order(t_id, type, Account, ClientCode, ClassCode, SecCode, price, quantity, quantity, IsLinkedOrder, Time);
            Orders.Add(order);
            // Handlers receive a clone flagged as new.
            OnOrder?.Invoke((Order)order.Clone(), true);
            return order;
        }

        /// <summary>
        /// Returns the transaction id rather than the order number, or 0 when the order is
        /// rejected.
        /// </summary>
        public long SendOrder(string Account, string ClientCode, string ClassCode, string SecCode, Operation type, decimal price, int quantity, TransOwner Owner, string Info) => NewOrder(Account, ClientCode, ClassCode, SecCode, type, price, quantity, Owner, Info, null)?.TransID ?? 0;
        public long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string info) => SendOrder(sec_info, type, price, quantity, owner, info, null);
        public long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity) => SendOrder(sec_info, type, price, quantity, TransOwner.User, string.Empty, null);
        public long SendOrder(ISecInfo sec_info, Operation type, decimal price, int quantity, TransOwner owner, string info, object Tag) => NewOrder(sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, type, price, quantity, owner, info, Tag)?.TransID ?? 0;

        public long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum) => KillOrder(Account, ClassCode, SecCode, OrderNum, TransOwner.User, string.Empty, null);
        public long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason) => KillOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, null);
        public long KillOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag)
        {
            // Every kill request takes an id and writes a KILL_ORDER transaction, even when no
            // active order matches; the id is returned either way.
            long t_id = NextTransId();
            Order ord = Orders.SingleOrDefault(a => a.Account == Account && a.ClassCode == ClassCode && a.SecCode == SecCode && a.OrderNum == OrderNum && a.State == OrderState.Active);
            AddTransaction(new Dictionary<string, string>() { { "TRANS_ID", t_id.ToString() }, { "CLASSCODE", ClassCode }, { "SECCODE", SecCode }, { "ACCOUNT", Account },
                { "CLIENT_CODE", ord?.ClientCode ?? string.Empty }, { "ACTION", "KILL_ORDER" }, { "ORDER_KEY", OrderNum.ToString() } }, Owner, Reason, Tag);
            // Only a matching active order becomes Killed.
            if (ord != null)
            {
                ord.State = OrderState.Killed;
                OnOrder?.Invoke((Order)ord.Clone(), false);
            }
            return t_id;
        }
        public void KillAllOrders(string client_code, string account, string class_code, string sec_code) => KillAllOrders(client_code, account, class_code, sec_code, TransOwner.User, string.Empty);
        public void KillAllOrders(string client_code, string account, string class_code, string sec_code, TransOwner owner, string reason)
        {
            // Iterates clones taken before any kill, and each kill writes its own transaction.
            foreach (var O in getActiveOrders(client_code, account, class_code, sec_code)) KillOrder(O.Account, O.ClassCode, O.SecCode, O.OrderNum, owner, reason);
        }
        public void KillAllOrders(ISecInfo sec_info) => KillAllOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        public void KillAllOrders(ISecInfo sec_info, TransOwner owner, string reason) => KillAllOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode, owner, reason);

        /// <summary>Новая стоп-заявка, с проверками TradeEmulator.NewStopOrder</summary>
        private long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today, DateTime? expiry_date, bool kill_if_linked_order_partly_filled)
        {
            // Stop-type orders need a positive price and stop price; take-type orders need a
            // positive take price. WithLinkedLimitOrder counts as both, so it needs all three.
            bool stop = StopType == StopOrderType.StopLimit || StopType == StopOrderType.TakeProfitAndStopLimit || StopType == StopOrderType.WithLinkedLimitOrder;
            bool take = StopType == StopOrderType.TakeProfit || StopType == StopOrderType.TakeProfitAndStopLimit || StopType == StopOrderType.WithLinkedLimitOrder;
            if (quantity <= 0 || stop && (price <= 0 || stopprice <= 0) || take && takeprice <= 0)
            {
                Error?.Invoke(this, new global::Connector.ErrorEventArgs($"Неверные параметры стоп-заявки, количество:{ quantity } цена:{ price } стоп-цена:{ stopprice } тейк-цена:{ takeprice }"));
                return 0;
            }
            // The NEW_STOP_ORDER transaction is written only after validation passes.
            long t_id = NextTransId();
            AddTransaction(new Dictionary<string, string>() { { "TRANS_ID", t_id.ToString() }, { "OPERATION", type == Operation.Buy ? "B" : "S" }, { "ACTION", "NEW_STOP_ORDER" }, { "ACCOUNT", Account },
                { "CLIENT_CODE", ClientCode }, { "SECCODE", SecCode }, { "CLASSCODE", ClassCode }, { "QUANTITY", quantity.ToString() } }, Owner, Info, null);
            StopOrder order = new StopOrder(t_id, StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, expiry_date, kill_if_linked_order_partly_filled, Time);
            if (StopType == StopOrderType.WithLinkedLimitOrder)
            {
                // The linked limit order is placed at once at the take price under the stop
                // order's TransId, so no extra transaction appears. Its OnOrder event fires before
                // the stop order's own event.
                Order linked = NewOrder(Account, ClientCode, ClassCode, SecCode, type, takeprice, quantity, TransOwner.Strategy, string.Empty, null, t_id, true);
                // Records the linked order's number and price; KillLinkedOrder and UpdateOrders
                // find the pair through it.
                if (linked != null) order.SetCoOrderInfo(linked.OrderNum, linked.Price);
            }
            StopOrders.Add(order);
            OnStopOrder?.Invoke((StopOrder)order.Clone(), true);
            // Returns the transaction id, or 0 when validation failed.
            return t_id;
        }

        /// <summary>
        /// Expire-today variant with no explicit expiry date.
        /// </summary>
        public long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true) =>
            NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, null, kill_if_linked_order_partly_filled);
        /// <summary>
        /// Explicit-date variant with expire-today turned off.
        /// </summary>
        public long NewStopOrder(StopOrderType StopType, Operation type, TransOwner Owner, string Info, string Account, string ClientCode, string ClassCode, string SecCode, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true) =>
            NewStopOrder(StopType, type, Owner, Info, Account, ClientCode, ClassCode, SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, false, expiry_date, kill_if_linked_order_partly_filled);
        public long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today = true, bool kill_if_linked_order_partly_filled = true) =>
            NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, null, kill_if_linked_order_partly_filled);
        public long NewStopOrder(ISecInfo sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled = true) =>
            NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, false, expiry_date, kill_if_linked_order_partly_filled);

        /// <summary>Отступ и спреды в пунктах округляются вниз до шага цены, как в TradeEmulator</summary>
        public long NewStopOrder(ISettings sec_info, StopOrderType StopType, Operation type, TransOwner Owner, string Info, decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled = true)
        {
            // Offsets in points (units 0) are floored to the step after taking the absolute value:
            // 0.37 with step 0.05 gives 0.35. Other units pass the absolute value unchanged, and
            // only units 1 marks a percent.
            Func<decimal, uint, decimal> floor = (v, units) => units == 0 && Data.StepPrice > 0 ? Math.Floor(Math.Abs(v) / Data.StepPrice) * Data.StepPrice : Math.Abs(v);
            // StopExpire 1 means expire today, and 2 means the tick's date plus StopExpireDays
            // days. Any other value sets neither.
            return NewStopOrder(StopType, type, Owner, Info, sec_info.Account, sec_info.ClientCode, sec_info.ClassCode, sec_info.SecCode, price, stopprice, takeprice, quantity,
                floor(sec_info.TakeOffset, sec_info.TakeOffsetUnits), sec_info.TakeOffsetUnits == 1, floor(sec_info.TakeSpread, sec_info.TakeSpreadUnits), sec_info.TakeSpreadUnits == 1,
                sec_info.StopExpire == 1, sec_info.StopExpire == 2 ? Time.Date.AddDays(sec_info.StopExpireDays) : null, kill_if_linked_order_partly_filled);
        }

        public long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum) => KillStopOrder(Account, ClassCode, SecCode, OrderNum, TransOwner.User, string.Empty, null);
        public long KillStopOrder(ISecInfo sec_info, long OrderNum, TransOwner Owner, string Reason) => KillStopOrder(sec_info.Account, sec_info.ClassCode, sec_info.SecCode, OrderNum, Owner, Reason, null);
        public long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason) => KillStopOrder(Account, ClassCode, SecCode, OrderNum, Owner, Reason, null);
        public long KillStopOrder(string Account, string ClassCode, string SecCode, long OrderNum, TransOwner Owner, string Reason, object Tag)
        {
            long t_id = NextTransId();
            // Matched by class, security and number among active stop orders.
            StopOrder ord = StopOrders.SingleOrDefault(a => a.ClassCode == ClassCode && a.SecCode == SecCode && a.OrderNum == OrderNum && a.State == OrderState.Active);
            // As with KillOrder, the transaction is written even when nothing matches.
            AddTransaction(new Dictionary<string, string>() { { "TRANS_ID", t_id.ToString() }, { "CLASSCODE", ClassCode }, { "SECCODE", SecCode }, { "ACCOUNT", Account },
                { "CLIENT_CODE", ord?.ClientCode ?? string.Empty }, { "ACTION", "KILL_STOP_ORDER" }, { "STOP_ORDER_KEY", OrderNum.ToString() } }, Owner, Reason, Tag);
            if (ord != null)
            {
                ord.State = OrderState.Killed;
                OnStopOrder?.Invoke((StopOrder)ord.Clone(), false);
                // Killing a WithLinkedLimitOrder stop order also kills its resting linked order.
                KillLinkedOrder(ord);
            }
            return t_id;
        }
        public void KillAllStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            // Kills use the default owner and an empty reason.
            foreach (var O in getActiveStopOrders(client_code, account, class_code, sec_code)) KillStopOrder(O.Account, O.ClassCode, O.SecCode, O.OrderNum);
        }
        public void KillAllStopOrders(ISecInfo sec_info) => KillAllStopOrders(sec_info.ClientCode, sec_info.Account, sec_info.ClassCode, sec_info.SecCode);
        public void KillAllStopOrders(ISecInfo sec_info, TransOwner Owner, string Reason)
        {
            foreach (var O in getActiveStopOrders(sec_info)) KillStopOrder(O.Account, O.ClassCode, O.SecCode, O.OrderNum, Owner, Reason);
        }
        #endregion
    }
}
