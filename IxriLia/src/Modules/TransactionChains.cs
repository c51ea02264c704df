/*
 * Tracks each trading transaction as a Chain that is fed its transaction reply, orders, stop
 * orders and trades until it completes. OnTransReply, OnOrder, OnStopOrder and OnTrade route
 * updates to the incomplete chains whose transaction, order or stop-order number matches, and the
 * first three create a chain when none matches. OnStart rebuilds chains from active orders, and
 * OnTimer drives timeouts and purges finished chains. The HaveActiveChain overloads and other
 * queries answer from this chain list. In tester mode no chains are kept: handlers return at once
 * and queries read orders from Data.
 */
using IxriLia.Components.Log;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxriLia.Modules
{
    /*
     *  Для работоспособности цепочки она должна удовлетворять следующим критериям:
     *  
     *  1.  Определены транзакция, заявка, стоп-заявка, сделка,
     *  
     *  2.  Каждый из идентификаторов (транзакция, заявка, стоп-заявка)
     *      не может не использоваться в других цепочках.
     *      
     *  3.  Для новых заявок и стоп-заявок:
     *      - TransID и OrderNum/StopOrderNum не могут быть одновременно 0.
     *      
     *  4.  Для убийства заявок и стоп-заявок:
     *      - OrderNum/StopOrderNum не могут быть 0.
     *      - TransID не может быть 0.
     *      - TransID и OrderNum/StopOrderNum не могут быть одновременно 0.
     * 
     *  5.  Для исполненных заявок:
     *      - TransID может быть 0.
     *      - OrderNum/StopOrderNum не могут быть 0.
     *      
     *  6.  Для сделок: !IsComplete и (TransID и OrderNum) == сделке ||
     *                                  (ChainType New.. или Kill.. и
     *                                          OrderNum == сделке)
     *      
     *  
     *  Теоретический порядок создания и завершения цепочек
     *  
     *  Новая заявка:   AddTransaction --> AddOrder --> ... --> AddTrade --> CompleteChain
     *  Новая стоп-заявка:  AddTransaction --> AddStopOrder --> ... --> TransReply.Action  "KILL_SYSTEM_CONDITION_AFTER_ORDER_EXEC" /
     *                                                                                      "DONE" || "REJECTED" --> CompleteChain
     *  Убийство заявки: AddTransaction ( Action == KILL_ORDER ) --> OnOrder (State == Killed) --> CompleteChain
     *  Убийство стоп-заявки: AddTransaction --> OnStopOrder (State == Killed || Completed) --> CompleteChain
     *  
     */
    public abstract class TransactionChains : IChainsSupport
    {
        /// <summary>
        /// Settings goes through SM on every access, so it reflects whatever SM.Settings currently
        /// returns, unlike IsTestingMode, which is fixed once.
        /// </summary>
        SettingsManager SM;

        ISettingsExtended Settings => SM.Settings;
        IModuleDataHelper Data { get; }
        IModuleHelper Helper { get; }

        /// <summary>
        /// When true, OnStart, OnStop and every event handler do nothing and AddChain returns 0, so
        /// the list stays empty and the queries consult Data instead of chains.
        /// </summary>
        bool IsTestingMode { get; }

        public TransactionChains(SettingsManager SM, IModuleDataHelper Data, IModuleHelper Helper)
        {
            this.SM = SM;
            this.Data = Data;
            this.Helper = Helper;
            // Read only here, so a later change of the mode in the settings does not switch an
            // existing instance between tester and live behaviour.
            IsTestingMode = SM.Settings.Mode == TradeMode.Tester;
        }

        /// <summary>
        /// Holds every chain AddChain created, both running and completed; completed ones stay
        /// until OnTimer removes them a minute after completion, so the duplicate checks in
        /// AddChain and OnTransReply still see them.
        /// </summary>
        private List<Chain> Transactions = new List<Chain>();

        /// <summary>
        /// Stop orders are replayed before orders so that a linked order finds the NewStopOrder
        /// chain created with its number as OrderNum, instead of getting a NewOrder chain of its
        /// own.
        /// </summary>
        public void OnStart()
        {
            if (IsTestingMode)
            {
                return;
            }

            // Chains from an earlier run are discarded and their ChainComplete handlers detached
            // before the state is rebuilt.
            ClearChains();

            foreach (IStopOrder stop_order in Data.getActiveStopOrders())
            {
                OnStopOrder(stop_order);
            }

            foreach (IOrder order in Data.getActiveOrders())
            {
                OnOrder(order);
            }
        }

        public void OnStop()
        {
            if (IsTestingMode)
            {
                return;
            }

            // All chains are dropped when trading stops; a later OnStart rebuilds them from the
            // active orders.
            ClearChains();
        }

        public void OnTransReply(ITransactionReply trans_info)
        {
            // Replies without a transaction number are ignored in every mode, before any chain
            // lookup or creation.
            if (trans_info.TransID == 0)
            {
                return; //  Скорее всего, уже точно транзакция закрытия!
            }

            if (IsTestingMode)
            {
                return;
            }

            // Проверим на транзакции активации/деактивации системных правил
            if (trans_info.SecCode == Settings.SecCode && trans_info.ClassCode == Settings.ClassCode && trans_info.Account == Settings.Account)
            {
                // A chain is started only for the configured security, class and account, on MICEX
                // only for the configured client code, and only when no chain, even a completed
                // one, already has this transaction number or, for a new order or stop order, the
                // reply's order number. For NEW_STOP_ORDER the reply's OrderNum is compared with a
                // chain's StopOrderNum.
                if ((Settings.Exchange != ExchangeType.MICEX || Settings.ClientCode == trans_info.ClientCode) &&
                Transactions.Any(t => t.TransID == trans_info.TransID ||
                (trans_info.Action == "NEW_ORDER" && t.ChainType == ChainType.NewOrder && t.OrderNum == trans_info.OrderNum) ||
                (trans_info.Action == "NEW_STOP_ORDER" && t.ChainType == ChainType.NewStopOrder && t.StopOrderNum == trans_info.OrderNum)) == false)
                {
                    // Other actions start no chain; replies for other instruments or accounts skip
                    // this block but are still forwarded below to any chain they match.
                    switch (trans_info.Action)
                    {
                        case "NEW_STOP_ORDER":
                            AddChain(ChainType.NewStopOrder, trans_info.TransID);
                            break;
                        case "NEW_ORDER":
                            AddChain(ChainType.NewOrder, trans_info.TransID);
                            break;
                        case "KILL_ORDER":
                            AddChain(ChainType.KillOrder, trans_info.TransID);
                            break;
                        case "KILL_STOP_ORDER":
                            AddChain(ChainType.KillStopOrder, trans_info.TransID);
                            break;
                    }
                }
            }

            // The reply reaches every incomplete chain matching by transaction or order number,
            // including one just created above. The matches are copied with ToArray so that a
            // chain completing and raising ChainComplete cannot disturb the enumeration of
            // Transactions.
            foreach (var t in Transactions.Where(t =>
                t.IsComplete == false && (t.TransID == trans_info.TransID ||
                (trans_info.Action == "NEW_ORDER" && t.ChainType == ChainType.NewOrder && t.OrderNum == trans_info.OrderNum) ||
                (trans_info.Action == "NEW_STOP_ORDER" && t.ChainType == ChainType.NewStopOrder && t.StopOrderNum == trans_info.OrderNum))).ToArray())
            {
                t.OnTransReply(trans_info);
            }
        }

        public void OnOrder(IOrder order)
        {
            if (IsTestingMode)
            {
                return;
            }

            // A chain matches when it is incomplete, is a NewOrder or NewStopOrder chain and has
            // this order number, or, whether complete or not, when both transaction numbers are
            // non-zero and equal.
            Chain[] ch_array = Transactions.Where(ch => (ch.IsComplete == false && ((ch.ChainType == ChainType.NewOrder || ch.ChainType == ChainType.NewStopOrder) &&
                                                                                        ch.OrderNum == order.OrderNum) ||
                                                                                    (ch.TransID != 0 && order.TransID != 0 && ch.TransID == order.TransID))).ToArray();
            
            //  Чаще всего такое происходит с проетом Финам, когда транзакция не сообщает номер заявки сразу

            if (ch_array.Length == 0)
            {
                // An unmatched order that some stop order lists as its linked order gets a
                // NewStopOrder chain. SingleOrDefault throws if several stop orders name this same
                // linked order.
                IStopOrder stop_order = Data.getStopOrders().SingleOrDefault(o => o.LinkedOrder == order.OrderNum);
                
                if (stop_order != null)  // 100% проверка
                {
                    long id = AddChain(ChainType.NewStopOrder, order.TransID, order.OrderNum, stop_order.OrderNum, order.Quantity);
                    
                    // An id of 0 means AddChain refused the chain, and then nothing is replayed.
                    if (id != 0)
                    {
                        var ch = Transactions.SingleOrDefault(t => t.ChainID == id);
                        // The new chain is brought up to date by replaying, in event order, the
                        // transaction reply, the stop order, this order and every trade already
                        // made on this order.
                        ch.OnTransReply(Data.getTransaction(order.TransID));
                        ch.OnStopOrder(stop_order);
                        ch.OnOrder(order);
                        foreach (ITrade t in Data.getTrades().Where(t => t.OrderNum == order.OrderNum).ToArray())
                        {
                            ch.OnTrade(t);
                        }
                    }
                }
                else // Сделка могла быть исполнена полностью, без CompleteChain
                {   //  Эта ветка означает, что скорее всего это заявка отдельной позиции == 100% проверка
                    // Otherwise the order gets a plain NewOrder chain with stop-order number 0,
                    // replayed the same way but without a stop order.
                    long id = AddChain(ChainType.NewOrder, order.TransID, order.OrderNum, 0, order.Quantity);
                    
                    if (id != 0)
                    {
                        var ch = Transactions.SingleOrDefault(t => t.ChainID == id);
                        ch.OnTransReply(Data.getTransaction(order.TransID));
                        ch.OnOrder(order);
                        foreach (ITrade t in Data.getTrades().Where(t => t.OrderNum == order.OrderNum).ToArray())
                        {
                            ch.OnTrade(t);
                        }
                    }
                }
            }
            else
            {
                // Orders with a matching chain only update those chains; no chain is created on
                // this path.
                foreach (Chain ch in ch_array)
                {
                    ch.OnOrder(order);
                }
            }
        }

        public void OnStopOrder(IStopOrder stop_order)
        {
            if (IsTestingMode)
            {
                return;
            }

            // Only incomplete NewStopOrder chains match, by stop-order number or by equal non-zero
            // transaction numbers, so kill chains never receive stop-order updates here.
            Chain[] ch_array = Transactions.Where(ch => (ch.IsComplete == false && ch.ChainType == ChainType.NewStopOrder && 
                                                                (ch.StopOrderNum == stop_order.OrderNum ||
                                                                 (ch.TransID != 0 && stop_order.TransId != 0 && ch.TransID == stop_order.TransId)))).ToArray();

            if (ch_array.Length == 0)
            {
                // A stop order seen for the first time, for instance from getActiveStopOrders in
                // OnStart, gets a chain whose OrderNum is its linked order, which is 0 when no
                // linked order is set.
                long id = AddChain(ChainType.NewStopOrder, stop_order.TransId, stop_order.LinkedOrder, stop_order.OrderNum, stop_order.Quantity);

                if (id != 0)
                {
                    var chain = Transactions.SingleOrDefault(t => t.ChainID == id);
                    chain.OnTransReply(Data.getTransaction(stop_order.TransId));
                    chain.OnStopOrder(stop_order);

                    //  Если определена связанная заявка
                    if (stop_order.LinkedOrder != 0)
                    {
                        // When the linked order is found, it is replayed and then all its trades;
                        // when it is absent from getOrders, the chain keeps only the reply and the
                        // stop order.
                        IOrder[] orders = Data.getOrders();
                        IOrder O = orders.SingleOrDefault(o => o.OrderNum == stop_order.LinkedOrder);

                        if (O != null)
                        {
                            chain.OnOrder(O);       //  Переходим в состояние работы заявки
                            foreach (ITrade t in Data.getTrades().Where(t => t.OrderNum == stop_order.LinkedOrder).ToArray())
                            {
                                chain.OnTrade(t);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (Chain ch in ch_array)
                {
                    ch.OnStopOrder(stop_order);
                }
            }
        }

        public void OnTrade(ITrade trade)
        {
            if (IsTestingMode)
            {
                return;
            }

            // Same matching as OnOrder, except that only the chain's transaction number is tested
            // for zero. A trade matching no chain is dropped and never starts one.
            foreach (Chain ch in Transactions.Where(ch => (ch.IsComplete == false && ((ch.ChainType == ChainType.NewOrder || ch.ChainType == ChainType.NewStopOrder) &&
                                                                                        ch.OrderNum == trade.OrderNum) ||
                                                                                    (ch.TransID != 0 && ch.TransID == trade.TransID))).ToArray())
            {
                ch.OnTrade(trade);
            }
        }

        public void OnTimer()
        {
            if (IsTestingMode)
            {
                return;
            }

            //  Для обработки таймаутов
            foreach (Chain ch in Transactions.ToArray())
            {
                if (ch.IsComplete == false)
                {
                    ch.OnTimer();
                }
            }

            // Completed chains are kept for one minute after CompleteTime. For example, a chain
            // completed at 12:00:00 is removed at the first tick after 12:01:00; until then a late
            // reply with its transaction number starts no new chain.
            foreach (Chain ch in Transactions.Where(t => t.IsComplete && t.CompleteTime.AddMinutes(1) < DateTime.Now).ToArray())
            {
                RemoveChain(ch.ChainID);
            }
        }

        /// <summary>
        /// Вызывается при окончании цепочки Chain
        /// </summary>
        /// <param name="sender">Объект цепочки Chain</param>
        /// <param name="e">Аргументы события</param>
        protected virtual void OnChainComplete(object sender, ChainCompleteEventArgs e)
        {
        }

        /// <summary>
        /// Возвращает True, если присутствует цепочка соответствующего типа
        /// </summary>
        /// <param name="ChainType">Тип цепочки</param>
        /// <returns></returns>
        public bool HaveActiveChain(ChainType ChainType)
        {
            // Tester mode keeps no chains, so Data answers instead: any active order counts as
            // NewOrder, and NewStopOrder counts active stop orders or active orders whose
            // transaction was NEW_STOP_ORDER; other types give false.
            if (IsTestingMode)
            {
                switch (ChainType)
                {
                    case ChainType.NewOrder:
                        return Data.getActiveOrders().Length != 0;
                    case ChainType.NewStopOrder:
                        if (Data.getActiveStopOrders().Length != 0)
                        {
                            return true;
                        }
                        else
                        {
                            return Data.getActiveOrders().Any(o => Data.getTransaction(o.TransID)?.Action == "NEW_STOP_ORDER");
                        }
                    default:
                        return false;
                }
            }
            else
            {
                // Live, any incomplete chain of the given type counts, whatever its numbers.
                return Transactions.Any(c => c.IsComplete == false && c.ChainType == ChainType);
            }
        }

        /// <summary>
        /// Возвращает True, если присутствует цепочка соответствующего типа с соответствующим номером
        /// </summary>
        /// <param name="ChainType">Тип цепочки</param>
        /// <param name="OrderNum">Номер заявки</param>
        /// <returns></returns>
        public bool HaveActiveChain(ChainType ChainType, long OrderNum)
        {
            // In tester mode kill types always give false. A stop order counts while Active and,
            // once Complete, while its linked order is still active; Killed, any other state or an
            // unknown number give false. SingleOrDefault throws if two stop orders share the
            // number.
            if (IsTestingMode)
            {
                switch (ChainType)
                {
                    case ChainType.KillOrder:
                        return false;
                    case ChainType.KillStopOrder:
                        return false;
                    case ChainType.NewOrder:
                        return Data.getActiveOrders().Any(a => a.OrderNum == OrderNum);
                    case ChainType.NewStopOrder:
                        IStopOrder[] stop_orders = Data.getStopOrders();

                        IStopOrder O = stop_orders.SingleOrDefault(o => o.OrderNum == OrderNum);

                        if (O != null)
                        {
                            OrderState state = O.State;
                            if (state == OrderState.Active)
                            {
                                return true;
                            }
                            else if (state == OrderState.Killed)
                            {
                                return false;
                            }
                            else if (state == OrderState.Complete)
                            {
                                return Data.getActiveOrders().Any(a => a.OrderNum == O.LinkedOrder);
                            }
                        }
                        return false;
                    default:
                        return false;
                }
            }
            else
            {
                // Order types compare OrderNum, stop types compare StopOrderNum, so for the stop
                // types the argument is the stop order's own number.
                if (ChainType == ChainType.KillOrder || ChainType == ChainType.NewOrder)
                {
                    return Transactions.Any(c => c.IsComplete == false && c.ChainType == ChainType && c.OrderNum == OrderNum);
                }
                else if (ChainType == ChainType.KillStopOrder || ChainType == ChainType.NewStopOrder)
                {
                    return Transactions.Any(c => c.IsComplete == false && c.ChainType == ChainType && c.StopOrderNum == OrderNum);
                }
            }
            // Reached only live, for a chain type outside the four handled above.
            return false;
        }

        /// <summary>
        /// Возвращает True, если присутствует цепочка с соответствующим направлением
        /// </summary>
        /// <param name="ChainType">Тип цепочки</param>
        /// <param name="Operation">Направление OrderOperation</param>
        /// <returns></returns>
        public bool HaveActiveChain(ChainType ChainType, Operation Operation)
        {
            // In tester mode a stop-order match is an active stop order with this direction or,
            // failing that, an active order with this direction whose transaction was
            // NEW_STOP_ORDER.
            if (IsTestingMode)
            {
                switch (ChainType)
                {
                    case ChainType.NewOrder:
                        return Data.getActiveOrders().Any(o => o.Operation == Operation);
                    case ChainType.NewStopOrder:
                        if (Data.getActiveStopOrders().Where(o => o.Operation == Operation).ToArray().Length != 0)
                        {
                            return true;
                        }
                        else
                        {
                            IOrder[] orders = Data.getActiveOrders().Where(o => o.Operation == Operation).ToArray();
                            if (orders.Length == 0)
                            {
                                return false;
                            }

                            return orders.Any(o => Data.getTransaction(o.TransID)?.Action == "NEW_STOP_ORDER");
                        }
                    default:
                        return false;
                }
            }
            else
            {
                // Live, only NewOrder and NewStopOrder chains can match; the kill types give
                // false.
                return (ChainType == ChainType.NewOrder || ChainType == ChainType.NewStopOrder) && Transactions.Any(c => c.IsComplete == false && c.ChainType == ChainType &&
                                                                                                                    c.Operation == Operation);
            }
        }

        /// <summary>
        /// Возвращает True, если присутствует цепочка с соответствующим типом и транзакция
        /// с соответствующим владельцем TransOwner
        /// </summary>
        /// <param name="ChainType">Тип цепочки</param>
        /// <param name="Owner">Владелец TransOwner</param>
        /// <returns></returns>
        public bool HaveActiveChain(ChainType ChainType, TransOwner Owner)
        {
            if (IsTestingMode)
            {   //  Пока не нужно так заморачиваться
                // Orders and stop orders whose transaction reply is not found never match the
                // owner.
                switch (ChainType)
                {
                    case ChainType.NewOrder:
                        return Data.getActiveOrders().Any(o =>
                        {
                            ITransactionReply trans_reply = Data.getTransaction(o.TransID);

                            if (trans_reply == null)
                            {
                                return false;
                            }

                            return trans_reply.Owner == Owner;
                        });
                    case ChainType.NewStopOrder:
                        if (Data.getActiveStopOrders().Where((o) =>
                        {
                            ITransactionReply trans_reply = Data.getTransaction(o.TransId);

                            if (trans_reply == null)
                            {
                                return false;
                            }

                            return trans_reply.Owner == Owner;
                        }).ToArray().Length != 0)
                        {
                            return true;
                        }
                        else
                        {
                            // Falls back to active orders whose transaction was a NEW_STOP_ORDER
                            // from this owner.
                            return Data.getActiveOrders().Select(o => Data.getTransaction(o.TransID)).Any(t => t != null && t.Action == "NEW_STOP_ORDER" && t.Owner == Owner);    
                        }
                    default:
                        return false;
                }
            }
            else
            {
                // Live, the owner comes from the reply stored in the chain's TransInfo; a chain
                // whose TransInfo is null does not count.
                return Transactions.Any(c =>
                {
                    if (c.IsComplete == false && c.ChainType == ChainType)
                    {
                        ITransactionReply trans_reply = c.TransInfo;

                        if (trans_reply == null)
                        {
                            return false;
                        }

                        return trans_reply.Owner == Owner;
                    }
                    return false;
                });
            }
        }

        /// <summary>
        /// Вернет True, если в ближайшее время ожидается изменение позиции по инструменту
        /// </summary>
        /// <returns>True или False</returns>
        public bool WillSoonPositionChanged()
        {
            if (IsTestingMode)
            {
                return false;
            }

            // True when some incomplete chain is a new order still awaiting its reply, a new order
            // or stop order whose order is complete, a stop order completed over 10 seconds ago,
            // or a new order tagged "Is_Close" created under 10 seconds ago. For example, a stop
            // order completed at 12:00:00 counts only after 12:00:10, while an Is_Close order
            // created at 12:00:00 counts only until then.
            return Transactions.Any(t => t.IsComplete == false &&
                                            ((t.ChainType == ChainType.NewOrder && t.ReplyIsReceived == false) ||
                                            ((t.ChainType == ChainType.NewOrder || t.ChainType == ChainType.NewStopOrder) && t.OrderIsComplete) ||
                                            (t.ChainType == ChainType.NewStopOrder && t.StopOrderIsComplete && t.StopOrderCompleteTime.AddSeconds(10) < DateTime.Now) ||
                                            (t.ChainType == ChainType.NewOrder && t?.TransInfo?.Tag is string && ((string)t?.TransInfo?.Tag) == "Is_Close" &&
                                                            t.CreatedTime.AddSeconds(10) > DateTime.Now)));
        }

        /// <summary>
        /// Вернет True, если есть любая активированная стоп-заявка
        /// </summary>
        /// <returns></returns>
        public bool HaveActivatedStopOrders()
        {
            // In tester mode an activated stop order appears as an active order whose transaction
            // was NEW_STOP_ORDER.
            if (IsTestingMode)
            {
                IOrder[] orders = Data.getActiveOrders();

                if (orders.Length == 0)
                {
                    return false;
                }

                return orders.Any(o => Data.getTransaction(o.TransID)?.Action == "NEW_STOP_ORDER");
            }

            // Live, a NewStopOrder chain counts as activated once its stop order has completed
            // while the chain itself is still running.
            return Transactions.Any(t => t.IsComplete == false && t.ChainType == ChainType.NewStopOrder && t.StopOrderIsComplete);
        }

        /// <summary>
        /// Ищет активную цепочку по номеру транзакции (для случая, когда не известны номером заявок/стоп-заявок другим способом)
        /// </summary>
        /// <param name="TransID">Номер транзакции</param>
        /// <returns>Активную цепочку Chain с указанным номером транзакции</returns>
        protected Chain FindActiveChain(long TransID)
        {
            if (IsTestingMode)
            {
                return null;
            }

            // With several matches the earliest added chain wins; a TransID of 0 can match any
            // incomplete chain created without a transaction number.
            return Transactions.FirstOrDefault(c => c.IsComplete == false && c.TransID == TransID);
        }

        /// <summary>
        /// Ищет активную цепочку по номеру заявки (для случая, когда не известны номером транзакции/стоп-заявки другим способом)
        /// </summary>
        /// <param name="ChainType">Тип цепочки</param>
        /// <param name="OrderNum">Номер заявки/стоп-заявки</param>
        /// <returns>Активную цепочку Chain с указанным номером заявки</returns>
        protected Chain FindActiveChain(ChainType ChainType, long OrderNum)
        {
            if (IsTestingMode)
            {
                return null;
            }

            // Order types compare OrderNum and stop types StopOrderNum, as in HaveActiveChain;
            // other types give null.
            if (ChainType == ChainType.KillOrder || ChainType == ChainType.NewOrder)
            {
                return Transactions.FirstOrDefault(c => c.IsComplete == false && c.ChainType == ChainType && c.OrderNum == OrderNum);
            }
            else if (ChainType == ChainType.KillStopOrder || ChainType == ChainType.NewStopOrder)
            {
                return Transactions.FirstOrDefault(c => c.IsComplete == false && c.ChainType == ChainType && c.StopOrderNum == OrderNum);
            }
            return null;
        }

        /// <summary>
        /// Ищет цепочку по номеру транзакции (для случая, когда не известны номером заявок/стоп-заявок другим способом)
        /// </summary>
        /// <param name="TransID">Номер транзакции</param>
        /// <returns>Цепочку Chain с указанным номером транзакции</returns>
        protected Chain FindChain(long TransID)
        {
            if (IsTestingMode)
            {
                return null;
            }

            // Unlike FindActiveChain, this also finds completed chains that OnTimer has not yet
            // removed.
            return Transactions.FirstOrDefault(c => c.TransID == TransID);
        }

        /// <summary>
        /// Ищет цепочку по номеру заявки (для случая, когда не известны номером транзакции/стоп-заявки другим способом)
        /// </summary>
        /// <param name="OrderNum">Номер заявки/стоп-заявки</param>
        /// <returns>Цепочку Chain с указанным номером заявки</returns>
        protected Chain FindChain(ChainType ChainType, long OrderNum)
        {
            if (IsTestingMode)
            {
                return null;
            }

            if (ChainType == ChainType.KillOrder || ChainType == ChainType.NewOrder)
            {
                return Transactions.FirstOrDefault(c => c.ChainType == ChainType && c.OrderNum == OrderNum);
            }
            else if (ChainType == ChainType.KillStopOrder || ChainType == ChainType.NewStopOrder)
            {
                return Transactions.FirstOrDefault(c => c.ChainType == ChainType && c.StopOrderNum == OrderNum);
            }
            return null;
        }

        /// <summary>
        /// Возвращает ссылку на цепочку из локального списка Transactions по его идентификатору
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected Chain GetChain(long id)
        {
            // Returns null when no chain has this id; in tester mode the list is always empty.
            return Transactions.SingleOrDefault(t => t.ChainID == id);
        }

        /// <summary>
        /// Добавляет в список транзакций новую цепочку
        /// </summary>
        /// <param name="ChainType">Тип добавляемой цепочки Chain</param>
        /// <param name="Trans_id">Идентификатор транзакции</param>
        /// <param name="OrderNum">Номер заявки</param>
        /// <param name="StopOrderNum">Номер стоп-заявки</param>
        /// <param name="Quantity">Количество заявленных лотов</param>
        /// <param name="Operation">Направление сделки BUY/SELL</param>
        /// <returns></returns>
        protected long AddChain(ChainType ChainType, long Trans_id, long OrderNum = 0, long StopOrderNum = 0, int Quantity = 0, Operation? Operation = null)
        {
            // Returns the new chain's ChainID, or 0 when nothing was added, either in tester mode
            // or when one of the checks below finds a conflict.
            if (IsTestingMode)
            {
                return 0;
            }

            // Duplicate checks also cover completed chains. A zero transaction number skips this
            // check, so several New chains without a transaction number may coexist.
            if (Trans_id != 0)
            {
                if (Transactions.Any(t => t.TransID == Trans_id))
                {   //  Список уже содержит эту цепочку
                    return 0;       //  Идентификатор цепочки
                }
            }

            // Replies, orders and trades reach kill chains only by transaction number, so a kill
            // chain without one is refused.
            if (ChainType == ChainType.KillOrder || ChainType == ChainType.KillStopOrder)
            {
                if (Trans_id == 0)
                {   //  Неопределенность
                    return 0;
                }
            }
            
            // A non-zero order number already held by a NewOrder chain, or a non-zero stop-order
            // number held by a NewStopOrder chain, is refused; a NewStopOrder chain may share its
            // OrderNum with a NewOrder chain.
            if (ChainType == ChainType.NewOrder && OrderNum != 0)
            {
                if (Transactions.Any(t => t.ChainType == ChainType.NewOrder && t.OrderNum == OrderNum))
                {
                    return 0;
                }
            }

            if (ChainType == ChainType.NewStopOrder && StopOrderNum != 0)
            {
                if (Transactions.Any(t=>t.ChainType == ChainType.NewStopOrder && t.StopOrderNum == StopOrderNum))
                {
                    return 0;
                }
            }

            // The completion event is wired to the overridable OnChainComplete before the chain
            // joins the list; RemoveChain detaches it again.
            Chain chain = new Chain(ChainType, Trans_id, OrderNum, StopOrderNum, Quantity, Operation);
            chain.ChainComplete += OnChainComplete;
            Transactions.Add(chain);
            return chain.ChainID;
        }

        private void RemoveChain(long ChainID)
        {
            Chain c = Transactions.SingleOrDefault(t => t.ChainID == ChainID);
            if (c != null)
            {
                // Detaching first means a removed chain that still raises ChainComplete no longer
                // calls back into this object.
                c.ChainComplete -= OnChainComplete;
                Transactions.Remove(c);
            }
        }

        private void ClearChains()
        {
            // Iterates over a copy because RemoveChain shrinks Transactions during the loop.
            foreach (Chain c in Transactions.ToArray())
            {
                RemoveChain(c.ChainID);
            }
        }
    }
}
