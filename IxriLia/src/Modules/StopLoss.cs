/*
 * Keeps a single protective stop order in line with the open position. Main runs on every position
 * change and once per timer period. It exits early when stops are off, a position change is
 * pending, or a close order is active. When flat it can cancel leftover stops. Otherwise it checks
 * the last price and calls three steps in order, each able to end the pass by returning true:
 * CheckActiveStopOrders normalizes the existing stop, BreakevenStopLoss moves it to breakeven, and
 * Change_New_Stoporder either places a first stop or trails the one that exists. Settings.UseStops
 * selects the stop type through GetStopType and decides which of stop, limit and take prices are
 * used.
 */
using IxriLia.Components.Log;
using StrategyInterface;
using System;
using System.Linq;

namespace IxriLia.Modules
{
    public class StopLoss : Module, IModule
    {
        public override string Name { get; }
        public StopLoss(SettingsManager SM, IModuleDataHelper Data, IModuleTradeHelper Trade, IModuleHelper Helper)
            : base(SM, Data, Trade, Helper)
        {
            Name = "StopLoss";
            SetTimerPeriod(1000);
        }
        public override void OnPositionChanged(StrategyInterface.IPositionInfo pos)
        {
            Main();
        }
        public override void OnTimer()
        {
            Main();
        }
        /// <summary>
        /// Each pass acts on at most one kind of change, then returns. The next call sees the
        /// result of the order it sent, which keeps replace and kill requests from stacking up.
        /// </summary>
        void Main()
        {
            if (Settings.UseStops == 0)//не используем стоп
                return;
            // Skips the pass while a position change is expected, so stops are not sized to a
            // quantity that is about to change.
            if (Trade.WillSoonPositionChanged())
                return;
            if (HaveClosingOrders()) //ждем закрытия активных ордеров
                return;

            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null)
                return;

            StrategyInterface.IPositionInfo pos = Data.getPosition();
            IStopOrder[] active_stoporders = getActiveStopOrders();

            if (pos.Quantity == 0)//Нет открытых позиций
            {
                if (Settings.KillStopOrdersWithoutQuantity && active_stoporders.Length != 0)
                {
                    foreach (IStopOrder o in active_stoporders)
                        Trade.KillStopOrder(StrategyInterface.TransOwner.StopLoss, o.OrderNum, "Нет открытых позиций");
                }
                return;
            }
            //Есть открытые позиции: лоты не равны нулю
            Decimal last_price = Data.getParam<Decimal>(SecurityParams.Last);
            // A zero or negative last price or price step would make every derived stop price
            // meaningless. The warning is suppressed outside an active session, where such values
            // are expected.
            if (last_price <= 0 || SInfo.StepPrice <= 0)
            {
                if (Settings.Status != SecurityStatus.NoActiveSession)
                    Message($"Некорректные входные данные: цена посл. сделки {last_price} и шаг цены {SInfo.StepPrice}");
                return;
            }

            // A true result means a stop was killed or replaced in this pass, so later steps must
            // wait for the new order state.
            if (CheckActiveStopOrders(SInfo, pos, active_stoporders, last_price))
                return;

            if (Trade.HaveActivatedStopOrders())//есть активированные стоп-заявки - ждем исполнения
                return;

            // Breakeven is not tried for UseStops 3 (take-profit only), which has no stop price to
            // move.
            if (Settings.UseZeroStop == 1 && Settings.UseStops != 3 && BreakevenStopLoss(SInfo, pos, active_stoporders, last_price))
                return;

            Change_New_Stoporder(SInfo, pos, active_stoporders, last_price);
        }

        /// <summary>
        /// Places a new stop when none exists, or trails the single existing stop for the trailing
        /// modes. Positions with more than one stop never reach here, because CheckActiveStopOrders
        /// handles them first.
        /// </summary>
        void Change_New_Stoporder(ISecurityInfo SInfo, StrategyInterface.IPositionInfo P, IStopOrder[] SOrders, Decimal last_price)
        {
            if (SInfo == null || P.Quantity == 0 || last_price <= 0)
                return;

            // A pending NewStopOrder chain means a stop is already being placed. Placing another
            // would create a duplicate, and with no order and an active chain nothing happens in
            // this pass.
            if (SOrders.Length == 0 && !HaveActiveChain(ChainType.NewStopOrder))//нет активных стоп-ордеров
            {
                //Вычисляем тип стопа
                StopOrderType stop_type = GetStopType();
                Operation stop_op;
                // Stop and limit prices are computed for every mode except 3, and the take price
                // for every mode except 1 and 2. A value that is not computed stays 0.
                Decimal stop_so = default, stop_price = default, stop_take = default;
                //Вычисляем стоп и тейк цены
                if (P.Quantity > 0)//есть длинная позиция - покупка
                {
                    stop_op = Operation.Sell;
                    if (Settings.UseStops != 3)
                    {
                        stop_price = Helper.CalculateStopPrice(SInfo, stop_op, last_price);
                        stop_so = Helper.CalculateSOPrice(SInfo, stop_op, stop_price);
                    }
                    if (Settings.UseStops != 1 && Settings.UseStops != 2)
                    {
                        stop_take = Helper.CalculateTakePrice(SInfo, stop_op, last_price);
                    }
                }
                else //есть короткая позиция - продажа
                {
                    stop_op = Operation.Buy;
                    if (Settings.UseStops != 3)
                    {
                        stop_price = Helper.CalculateStopPrice(SInfo, stop_op, last_price);
                        stop_so = Helper.CalculateSOPrice(SInfo, stop_op, stop_price);
                    }
                    if (Settings.UseStops != 1 && Settings.UseStops != 2)
                    {
                        stop_take = Helper.CalculateTakePrice(SInfo, stop_op, last_price);
                    }
                }
                //Выставляем новую стоп-заявку
                if (((Settings.UseStops == 3 && stop_take > 0) || (Settings.UseStops < 3 && stop_so > 0 && stop_price > 0) || (Settings.UseStops > 3 && stop_so > 0 && stop_price > 0 && stop_take > 0)))
                {
                    // The size is the absolute position quantity, so a short of -5 gets a buy stop
                    // for 5.
                    Trade.NewStopOrder(StrategyInterface.TransOwner.StopLoss, stop_type, stop_op, stop_so, stop_price, stop_take, Math.Abs(P.Quantity), false);
                    return;
                }
                return;
            }
            if (SOrders.Length == 1)
            {
                // Only modes 2, 5 and 7 trail; for the other modes a single existing stop is left
                // as placed.
                if (Settings.UseStops == 2 || Settings.UseStops == 5 || Settings.UseStops == 7)//отслеживаем скользящую стоп-заявку
                {
                    IStopOrder stop_o = SOrders[0];
                    Decimal delta = Helper.PriceTypeConvert(SInfo, last_price, Settings.DeltaStop, Settings.StopType);
                    Decimal step_new = Helper.PriceTypeConvert(SInfo, last_price, Settings.StepStop, Settings.StopType);
                    if (step_new < 0)
                    {
                        Message(EventType.StopLoss, "Шаг смещения ордера для скользящего стоп–лосс должен быть задан положительным числом.", LogIcon.Warning, "Error_StepStop", 60);
                        return;
                    }
                    if (step_new == 0)
                        step_new = SInfo.StepPrice; //Шаг в единицах один, иначе будет обрабатываться при каждом изменении цены последней сделки
                    Decimal stop_so, stop_price, stop_take;
                    Decimal mstop_price = stop_o.StopPrice;
                    Decimal mtake_price = stop_o.TakePrice;
                    stop_so = stop_price = stop_take = 0;

                    //Динамическое регулирование расстояния скользящего стоп–лосса (в пунктах цены инструмента)
                    if (Settings.TrailingStopNewDelta)
                    {
                        // While the current stop is still within delta plus step of the position
                        // base line (below it for a long, above it for a short), the distance is
                        // switched to TrailingStopDelta.
                        Decimal stop_line = Helper.GetStopPricePositionBase();
                        if (stop_line > 0)
                        {
                            if ((P.Quantity > 0 && mstop_price >= stop_line - delta - step_new) || (P.Quantity < 0 && mstop_price <= stop_line + delta + step_new))
                            {
                                delta = Helper.PriceTypeConvert(SInfo, last_price, Settings.TrailingStopDelta, Settings.StopType);
                            }
                        }
                    }
                    //Динамическое регулирование расстояния скользящего стоп–лосса (в пунктах цены инструмента)
                    if (Settings.UseZeroStop == 1 && Settings.UseDeltaStop2)
                    {
                        Decimal step = Helper.PriceTypeConvert(SInfo, last_price, Settings.DealStep, Settings.StopType);
                        Decimal stop_line = Helper.GetStopPricePositionBase();
                        if (stop_line > 0)
                        {
                            // Once the stop has passed the base line by DealStep on the profit
                            // side, DeltaStop2 is used instead. This runs after the block above,
                            // so it wins when both apply.
                            if ((P.Quantity > 0 && mstop_price >= stop_line + step) || (P.Quantity < 0 && mstop_price <= stop_line - step))
                            {
                                delta = Helper.PriceTypeConvert(SInfo, last_price, Settings.DeltaStop2, Settings.StopType);
                            }
                        }
                    }

                    //Подтягивание стоп–лосса в зависимости от жесткого(плавающего, фиксированного) шага
                    if (P.Quantity > 0 && stop_o.Operation == Operation.Sell)
                    {
                        //считаем стоп-цену от ИУ сами
                        if (Settings.StopLossIndicatorID > 0)
                        {
                            // With an indicator configured, the stop price is taken from
                            // CalculateStopPrice instead of being stepped from the current stop.
                            mstop_price = Helper.CalculateStopPrice(SInfo, Operation.Sell, last_price);
                        }
                        //сместим ордер
                        else if (last_price > mstop_price + delta + step_new)
                        {
                            // The stop moves in whole steps only. Long example: stop 100, delta 5,
                            // step 2, last 110; 110 exceeds 107, ss = floor(5 / 2) = 2, and the
                            // new stop is 104.
                            Decimal ss = Math.Floor(((last_price - mstop_price - delta) / step_new));
                            mstop_price = mstop_price + ss * step_new;
                        }

                        // A long stop may only rise. An indicator value at or below the current
                        // stop leaves the order unchanged.
                        if (mstop_price <= stop_o.StopPrice)
                            return;
                    }
                    else if (P.Quantity < 0 && stop_o.Operation == Operation.Buy)
                    {
                        //считаем стоп-цену от ИУ сами
                        if (Settings.StopLossIndicatorID > 0)
                        {
                            mstop_price = Helper.CalculateStopPrice(SInfo, Operation.Buy, last_price);
                        }
                        //сместим ордер
                        else if (last_price < mstop_price - delta - step_new)
                        {
                            Decimal ss = Math.Floor(((mstop_price - last_price - delta) / step_new));
                            mstop_price = mstop_price - ss * step_new;
                        }

                        // A short stop may only fall, mirroring the long case above.
                        if (mstop_price >= stop_o.StopPrice)
                            return;
                    }
                    else
                        return;

                    if (mstop_price > 0)
                    {
                        stop_so = Helper.CalculateSOPrice(SInfo, stop_o.Operation, mstop_price);
                        // Trailing changes only the stop and limit prices; the existing take price
                        // is carried over unchanged.
                        stop_take = mtake_price;
                    }
                    if (stop_so > 0 && mstop_price > 0)
                    {
                        String com = String.Format("Смещение скользящего стоп-лосс с новой стоп-ценой {0} (предыдущая стоп-цена {1})", mstop_price, stop_o.StopPrice);
                        Message(com);
                        Trade.ReplaceStopOrder(StrategyInterface.TransOwner.StopLoss, stop_o.OrderNum, stop_o.StopOrderType, stop_o.Operation, stop_so, mstop_price, stop_take, Math.Abs(P.Quantity), false, com);
                    }

                }
            }
        }
        /// <summary>
        /// Once price has moved PriceStop beyond the position base line in profit, moves the single
        /// stop to the base line plus DealStep on the profit side. Returns true only if the replace
        /// request is accepted.
        /// </summary>
        bool BreakevenStopLoss(ISecurityInfo SInfo, StrategyInterface.IPositionInfo P, IStopOrder[] ActiveOrders, Decimal last_price)
        {
            if (P.Quantity == 0 || last_price <= 0 || ActiveOrders.Length != 1)
                return false;
            IStopOrder stop_o = ActiveOrders[0];

            Decimal stop_line = Helper.GetStopPricePositionBase();
            Decimal price = Helper.PriceTypeConvert(SInfo, last_price, Settings.PriceStop, Settings.StopType);
            Decimal delta = Helper.PriceTypeConvert(SInfo, last_price, Settings.DealStep, Settings.StopType);
            Decimal stop_price = 0;
            Decimal stop_so = 0;

            // Long example: base 100, PriceStop 5, DealStep 1, last 106; 106 is at least 105, so
            // the target is 101, and it replaces an existing stop only if that stop is below 101.
            if (P.Quantity > 0 && last_price >= stop_line + price)
            {
                stop_price = stop_line + delta;
                if (stop_price > stop_o.StopPrice)
                {
                    stop_so = Helper.CalculateSOPrice(SInfo, stop_o.Operation, stop_price);
                }
            }
            else if (P.Quantity < 0 && last_price <= stop_line - price)
            {
                stop_price = stop_line - delta;
                // For a short, the breakeven target must be below the current stop, so the stop is
                // never loosened.
                if (stop_price < stop_o.StopPrice)
                {
                    stop_so = Helper.CalculateSOPrice(SInfo, stop_o.Operation, stop_price);
                }
            }

            if (stop_so > 0 && stop_price > 0)
            {
                String com = String.Format("Смещение ордера стоп-лосс в безубыток с новой стоп-ценой {0} (предыдущая стоп-цена {1})", stop_price, stop_o.StopPrice);
                if (Trade.ReplaceStopOrder(StrategyInterface.TransOwner.StopLoss, stop_o.OrderNum, stop_o.StopOrderType, stop_o.Operation, stop_so, stop_price, stop_o.TakePrice, Math.Abs(P.Quantity), false, com))
                {
                    Message(com);
                    if (Settings.UseDeltaStop2)
                        Message(String.Format("Отступ (размер) ордера стоп-лосс изменен с {0} на {1}", Settings.DeltaStop, Settings.DeltaStop2));
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Makes the active stop match the settings and the position. Returns true after sending a
        /// kill or replace request, which ends the current pass in Main. Returns false when the
        /// order needs no change, or when replacement prices could not be computed.
        /// </summary>
        bool CheckActiveStopOrders(ISecurityInfo SInfo, StrategyInterface.IPositionInfo P, IStopOrder[] ActiveOrders, Decimal last_price)
        {
            if (last_price <= 0 || SInfo.StepPrice <= 0)
                return false;
            if (ActiveOrders.Length > 1)//должна быть только одна заявка
            {
                //Удаляем все заявки кроме первой выставленной
                foreach (IStopOrder o in ActiveOrders.OrderBy(a => a.OrderNum).Take(ActiveOrders.Count() - 1))
                {
                    Trade.KillStopOrder(StrategyInterface.TransOwner.StopLoss, o.OrderNum, "Число активных стоп-заявок больше одной");
                }
                return true;
            }
            else if (ActiveOrders.Length == 0)//нет выставленных стоп-ордеров
                return false;
            IStopOrder active_order = ActiveOrders[0];

            if (active_order.StopOrderType == StopOrderType.None)
            {
                Trade.KillStopOrder(StrategyInterface.TransOwner.StopLoss, active_order.OrderNum, String.Format("Тип {0} стоп-заявки №{1} не соответствует используемым типам стоп-заявок в программе", active_order.StopOrderType, active_order.OrderNum));
                return true;
            }
            // A stop on the same side as the position would add to it rather than close it, so the
            // order is cancelled and a correct one is placed on a later pass.
            if ((P.Quantity > 0 && active_order.Operation == Operation.Buy) || (P.Quantity < 0 && active_order.Operation == Operation.Sell))//есть длинная позиция, операция равна Buy - закрывающая стоп-заявка покупку - вообще непонятная заявка
            {
                Trade.KillStopOrder(StrategyInterface.TransOwner.StopLoss, active_order.OrderNum, String.Format("Операция стоп-заявки №{0} не соответствует направлению открытой позиции (лоты:{1}, операция:{2})", active_order.OrderNum, P.Quantity, active_order.Operation));
                return true;
            }
            StopOrderType cur_stop_type = GetStopType();
            // is_fixed_take marks types that need a take price, and is_limit_or_market_stop marks
            // types that need stop and limit prices. Together they decide which prices must be
            // present and which are passed as 0.
            Boolean is_fixed_take = cur_stop_type == StopOrderType.TakeProfitAndStopLimit || cur_stop_type == StopOrderType.TakeProfit || cur_stop_type == StopOrderType.WithLinkedLimitOrder;
            Boolean is_limit_or_market_stop = cur_stop_type == StopOrderType.TakeProfitAndStopLimit || cur_stop_type == StopOrderType.StopLimit || cur_stop_type == StopOrderType.WithLinkedLimitOrder;
            if (active_order.StopOrderType != cur_stop_type)//тип активной стоп-заявки отличается от используемого в программе типа
            {
                Decimal cur_stop_price = active_order.StopPrice;
                Decimal cur_so_price = active_order.Price;
                Decimal cur_take_price = active_order.TakePrice;

                // Existing prices are kept where they are positive and computed from the last
                // price only when missing. Replacing the order type then keeps the levels already
                // in place.
                if (is_fixed_take && cur_take_price <= 0)
                {
                    cur_take_price = Helper.CalculateTakePrice(SInfo, active_order.Operation, last_price);
                }
                if (is_limit_or_market_stop)
                {
                    if (cur_stop_price <=0 || cur_so_price <= 0)
                    {
                        cur_stop_price = Helper.CalculateStopPrice(SInfo, active_order.Operation, last_price);
                        cur_so_price = Helper.CalculateSOPrice(SInfo, active_order.Operation, cur_stop_price);
                    }
                }
                //Стопы корректно рассчитались
                if ((is_fixed_take && cur_take_price > 0 || !is_fixed_take) && (is_limit_or_market_stop && cur_stop_price > 0 && cur_so_price > 0 || !is_limit_or_market_stop))
                {
                    String com = String.Format("Несоответствие типа {0} активной стоп-заявки №{1} заданному типу стоп-заявок {2}", active_order.StopOrderType, active_order.OrderNum, cur_stop_type);
                    Trade.ReplaceStopOrder(StrategyInterface.TransOwner.StopLoss, active_order.OrderNum, cur_stop_type, active_order.Operation, is_limit_or_market_stop ? cur_so_price : 0, is_limit_or_market_stop ? cur_stop_price : 0, is_fixed_take ? cur_take_price : 0, Math.Abs(P.Quantity), false, com);
                    return true;
                }
            }
            else
            {
                // In Real mode an order of the right type is kept as it is, and its quantity is
                // not synced to the position.
                if (Settings.Mode == TradeMode.Real)//резервируем за роботом любые заявки, если получится привязать в режиме Attach, то больше менять не будем
                    return false;
                if (!Trade.WillSoonPositionChanged() && P.Quantity != 0 && Math.Abs(P.Quantity) != active_order.Quantity)//количество лотов открытой позиции не совпадает с количеством лотов стоп-заявки
                {
                    String com = String.Format("Количество лотов открытой позиции {0} не совпадает с количеством лотов стоп-заявки ({1})", P.Quantity, active_order.Quantity);
                    // With StopPriceBase 0 the order is only resized and keeps its prices;
                    // otherwise every price is recalculated from the last price along with the new
                    // size.
                    if (Settings.StopPriceBase == 0)
                    {
                        Trade.ReplaceStopOrder(StrategyInterface.TransOwner.StopLoss, active_order.OrderNum, cur_stop_type, active_order.Operation, active_order.Price, active_order.StopPrice, active_order.TakePrice, Math.Abs(P.Quantity), false, com);
                        return true;
                    }
                    else
                    {
                        Decimal stop_price = is_limit_or_market_stop == true ? Helper.CalculateStopPrice(SInfo, active_order.Operation, last_price) : 0;
                        Decimal stop_so = stop_price > 0 ? Helper.CalculateSOPrice(SInfo, active_order.Operation, stop_price) : 0;
                        Decimal stop_take = is_fixed_take ? Helper.CalculateTakePrice(SInfo, active_order.Operation, last_price) : 0;

                        if (((is_fixed_take && stop_take > 0) || !is_fixed_take) && ((is_limit_or_market_stop && stop_price > 0 && stop_so > 0) || !is_limit_or_market_stop))
                        {
                            Trade.ReplaceStopOrder(StrategyInterface.TransOwner.StopLoss, active_order.OrderNum, cur_stop_type, active_order.Operation, stop_so, stop_price, stop_take, Math.Abs(P.Quantity), false, com);
                            return true;
                        }
                    }
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// An active order whose transaction is tagged "Is_Close" means a close is in progress, so
        /// the stop logic waits until it finishes.
        /// </summary>
        Boolean HaveClosingOrders()
        {
            return Data.getActiveOrders().Select(o => Data.getTransaction(o.TransID)).Any(t => t != null && t.Tag is String && (String)t.Tag == "Is_Close");
        }
        Boolean HaveActiveChain(ChainType ChainType)
        {
            // With strategy order management turned off, only NewStopOrder chains owned by
            // StopLoss or User count as active.
            if (Settings.DisableStopLossStrategyOrdersManagement)
                return Trade.HaveActiveChain(ChainType.NewStopOrder, TransOwner.StopLoss) || Trade.HaveActiveChain(ChainType.NewStopOrder, TransOwner.User);
            else
                return Trade.HaveActiveChain(ChainType.NewStopOrder); ;
        }
        IStopOrder[] getActiveStopOrders()
        {
            // With strategy order management turned off, stops owned by the strategy are left out
            // and never managed here. Stops with no known transaction are still included.
            if (Settings.DisableStopLossStrategyOrdersManagement)
                return Data.getActiveStopOrders().Select(o => new { order = o, t = Data.getTransaction(o.TransId) }).Where(a => a.t == null || a.t.Owner != TransOwner.Strategy).Select(a => a.order).ToArray();
            else
                return Data.getActiveStopOrders();
        }
        IOrder[] getActiveOrders()
        {
            if(Settings.DisableStopLossStrategyOrdersManagement)
                return Data.getActiveOrders().Select(o => new { order = o, t = Data.getTransaction(o.TransID) }).Where(a => a.t == null || a.t.Owner != TransOwner.Strategy).Select(a => a.order).ToArray();
            else
                return Data.getActiveOrders();
        }
        /// <summary>
        /// Maps UseStops to an order type: 1 and 2 give StopLimit, 3 gives TakeProfit, 4 and 5 give
        /// TakeProfitAndStopLimit, and 6 and 7 give WithLinkedLimitOrder. Any other value gives
        /// None, which CheckActiveStopOrders treats as a type to cancel.
        /// </summary>
        StopOrderType GetStopType()
        {
            StopOrderType ret = StopOrderType.None;
            switch (Settings.UseStops)
            {
                case 0:
                    //не используем стоп
                    break;
                case 1://Фиксированный стоп–лимит и фиксированный тейк-профит
                    ret = StopOrderType.StopLimit;
                    break;
                case 2://Скользящий стоп–лимит
                    ret = StopOrderType.StopLimit;
                    break;
                case 3://Фиксированный тейк-профит
                    ret = StopOrderType.TakeProfit;
                    break;
                case 4://Фиксированные адаптивный стоп–лимит и адаптивный тейк-профит
                    ret = StopOrderType.TakeProfitAndStopLimit;
                    break;
                case 5://Адаптивный скользящий стоп–лимит
                    ret = StopOrderType.TakeProfitAndStopLimit;
                    break;
                case 6://Фиксированные адаптивный стоп–лимит и фиксированный(для ликвидного контракта) тейк-профит
                    ret = StopOrderType.WithLinkedLimitOrder;
                    break;
                case 7://Адаптивный скользящий стоп–лимит с расширенными условиями контроля срабатывания
                    ret = StopOrderType.WithLinkedLimitOrder;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Routes this module's messages to the StopLoss event type.
        /// </summary>
        internal override void Message(string message, LogIcon Icon = LogIcon.None)
        {
            base.Message(EventType.StopLoss, message, Icon);
        }
    }
}
