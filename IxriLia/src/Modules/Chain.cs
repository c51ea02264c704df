/*
 * Tracks one trading transaction from its reply through the order, stop order and trades that the
 * terminal reports for it, and decides when it has ended and whether it succeeded. Each terminal
 * event is passed to OnTransReply, OnOrder, OnStopOrder or OnTrade, and OnTimer is called
 * repeatedly to apply timeouts. Each handler may fill in a number, quantity or operation still
 * unknown, stamp a time, and mark the chain complete. DateTime.MaxValue stands for a time not yet
 * reached, and zero for an unknown number or quantity. When IsComplete first turns true,
 * ChainComplete reports the chain's ID and success through ChainCompleteEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StrategyInterface;

namespace IxriLia.Modules
{
    public class Chain
    {
        /// <summary>
        /// Shared by every Chain; GetID pre-increments it, so the first chain gets ID 1 and IDs
        /// rise by one per chain created.
        /// </summary>
        private static long LastID = 0;

        #region IsComplete
        private bool _IsComplete;
        public bool IsComplete 
        { 
            get
            { 
                return _IsComplete;
            } 
            // ChainComplete is raised once, when the chain first becomes complete; a path that
            // sets true again changes nothing.
            private set
            {
                bool completes = value && !_IsComplete;
                _IsComplete = value;
                if (completes)
                {
                    CompleteTime = DateTime.Now; //Время, когда транзакция была отмечена завершенной
                    // Handlers run synchronously inside this setter, so CompleteTime is already
                    // stamped and IsSuccess must hold its final value before IsComplete is set to
                    // true; otherwise the event args would carry a stale success flag.
                    ChainComplete?.Invoke(this, new ChainCompleteEventArgs(ChainID, IsSuccess));
                }
            }
        }
        #endregion IsComplete
        #region IsSuccess
        public bool IsSuccess { get; private set; }
        #endregion IsSuccess

        public event EventHandler<ChainCompleteEventArgs> ChainComplete;

        #region ChainType
        public ChainType ChainType { get; private set; }
        #endregion ChainType
        #region ChainID
        public long ChainID { get; }
        #endregion ChainID
        #region TransID
        public long TransID { get; private set; }
        #endregion TransID
        #region OrderNum
        public long OrderNum { get; private set; }
        #endregion OrderNum
        #region StopOrderNum
        public long StopOrderNum { get; private set; }
        #endregion StopOrderNum
        #region CreatedTime
        public DateTime CreatedTime { get; }
        #endregion CreatedTime
        #region ReplyTime
        public DateTime ReplyTime { get; private set; }
        /// <summary>
        /// ReplyTime starts at DateTime.MaxValue in the constructor, so any other value means a
        /// reply time has been stamped.
        /// </summary>
        public bool ReplyIsReceived { get { return ReplyTime != DateTime.MaxValue; } }
        #endregion ReplyTime
        #region CompleteTime
        public DateTime CompleteTime { get; private set; }
        #endregion CompleteTime
        #region OrderCompleteTime
        public DateTime OrderCompleteTime { get; private set; }
        public bool OrderIsComplete { get { return OrderCompleteTime != DateTime.MaxValue; } }
        #endregion OrderCompleteTime
        #region StopOrderCompleteTime
        public DateTime StopOrderCompleteTime { get; private set; }
        public bool StopOrderIsComplete { get { return StopOrderCompleteTime != DateTime.MaxValue; } }
        #endregion StopOrderCompleteTime
        #region OrderReceived
        public bool OrderReceived { get; private set; }
        #endregion OrderReceived
        #region StopOrderReceived
        public bool StopOrderReceived { get; private set; }
        #endregion StopOrderReceived
        #region TransInfo
        public ITransactionReply TransInfo { get; private set; }
        #endregion TransInfo
        #region Order
        public IOrder Order { get; private set; }
        #endregion Order
        #region StopOrder
        public IStopOrder StopOrder { get; private set; }
        #endregion StopOrder
        #region Quantity
        public int Quantity { get; private set; }
        #endregion Quantity
        #region Operation
        public Operation? Operation { get; private set; }
        #endregion Operation
        #region Tag
        public object Tag { get; set; }
        #endregion Tag

        /// <summary>
        /// Read once per chain from application settings; all four are used with AddSeconds in
        /// OnTimer, so they are in seconds.
        /// </summary>
        private readonly int TransactionTimeOut = Properties.Settings.Default.TransactionTimeOut;
        private readonly int OrderReceiveTimeOut = Properties.Settings.Default.OrderReceiveTimeOut;
        private readonly int LinkedOrderReceiveTimeOut = Properties.Settings.Default.LinkedOrderReceiveTimeOut;
        private readonly int TradesReceiveTimeOut = Properties.Settings.Default.TradesReceiveTimeOut;

        /// <summary>
        /// Keyed by TradeNum so a trade reported twice is counted once when quantities are summed.
        /// </summary>
        private Dictionary<long, ITrade> Trades = new Dictionary<long, ITrade>(); //справочник трейдов

        private static long GetID()
        {
            return ++LastID;
        }

        public Chain(ChainType ChainType, long TransID, long OrderNum, long StopOrderNum, int Quantity, Operation? Operation)
        {
            #region Общая часть
            //События
            ChainID = GetID();
            // _IsComplete is already false here, so this raises no event; no handler could be
            // attached yet anyway.
            IsComplete = false;
            IsSuccess = true;
            //Времена
            CreatedTime = DateTime.Now;
            // The four times start at DateTime.MaxValue, meaning "not yet"; the Is…Complete and
            // ReplyIsReceived properties test against that value.
            ReplyTime = DateTime.MaxValue;
            CompleteTime = DateTime.MaxValue;
            OrderCompleteTime = DateTime.MaxValue;
            StopOrderCompleteTime = DateTime.MaxValue;
            #endregion Общая часть
            this.ChainType = ChainType;
            this.TransID = TransID;
            this.OrderNum = OrderNum;
            this.StopOrderNum = StopOrderNum;
            this.Quantity = Quantity;
            this.Operation = Operation;
            #region Приходящие объекты
            OrderReceived = false;
            StopOrderReceived = false;
            TransInfo = null;
            Order = null;
            StopOrder = null;
            #endregion Приходящие объекты
            Tag = null;
        }

        public void OnTransReply(ITransactionReply trans_info)
        {
            // A null reply only stamps ReplyTime, which stops the reply timeout in OnTimer;
            // stop-order chain types still end here, with IsSuccess left unchanged.
            if (trans_info == null)
            {
                ReplyTime = DateTime.Now;
                if (ChainType == ChainType.NewStopOrder || ChainType == ChainType.KillStopOrder)
                {
                    IsComplete = true;
                } 
            }
            else
            {
                TransInfo = trans_info;
                // A TransID of 0 means it was not known when the chain was created, so it is taken
                // from the reply.
                if (TransID == 0)
                {
                    TransID = trans_info.TransID;
                }
                // Only the first reply sets ReplyTime, so later replies do not restart the
                // order-receive timeout measured from it.
                if (!ReplyIsReceived)
                {
                    ReplyTime = DateTime.Now;
                }
                if (trans_info.OrderNum != null)
                {
                    // The reply's Action decides which number it carries: order actions fill
                    // OrderNum, stop-order actions fill StopOrderNum; any other action leaves both
                    // untouched. Each later reply with an order number overwrites the stored one.
                    switch (trans_info.Action)
                    {
                        case "NEW_ORDER":
                            OrderNum = (long)trans_info.OrderNum;
                            break;
                        case "NEW_STOP_ORDER":
                            StopOrderNum = (long)trans_info.OrderNum;
                            break;
                        case "KILL_ORDER":
                            OrderNum = (long)trans_info.OrderNum;
                            break;
                        case "KILL_STOP_ORDER":
                            StopOrderNum = (long)trans_info.OrderNum;
                            break;
                        default:
                            break;
                    }
                }

                // Quantity and Operation are filled only while still unknown (0 or no value), so
                // whichever event first supplies them wins.
                if (Quantity == 0)
                {
                    if (trans_info.Quantity != null)
                    {
                        Quantity = (int)trans_info.Quantity;
                    }
                }

                if (!Operation.HasValue)
                {
                    if (trans_info.Operation != null)
                    {
                        Operation = trans_info.Operation;
                    }
                }

                // Any status other than SUCCESS or TRANSACTION_NOT_SENDED (sent, not yet answered) ends the
                // chain as a failure at once.
                if (trans_info.Status != TransactionStatus.Success && trans_info.Status != TransactionStatus.SentToQUIK)
                {
                    // IsSuccess is set first so the event raised by the next line reports failure.
                    IsSuccess = false;
                    IsComplete = true;
                }

                // Stop-order chains end at their transaction reply regardless of status; a failed
                // reply has already completed them above, so this changes nothing in that case.
                if (ChainType == ChainType.NewStopOrder || ChainType == ChainType.KillStopOrder)
                {
                    IsComplete = true;
                } 
            }
        }

        public void OnOrder(IOrder order)
        {
            Order = order;
            // OrderReceived stops the order-receive timeout in OnTimer.
            OrderReceived = true;

            if (Quantity == 0)
            {
                Quantity = order.Quantity;
            }

            if (!Operation.HasValue)
            {
                Operation = order.Operation;
            }

            // Only a NewOrder chain takes its order number from the order itself, and only if the
            // reply has not supplied it.
            if (ChainType == ChainType.NewOrder)
            {
                if (OrderNum == 0)
                {
                    OrderNum = order.OrderNum;
                }
            }

            if (order.State == OrderState.Killed)
            {
                // Balance is the unfilled part, so Balance equal to Quantity means nothing traded;
                // e.g. Quantity 10, Balance 4 means 6 filled and trades are still awaited.
                if (order.Balance == order.Quantity)
                {
                    //заявка снята без исполнения, сделок не будет
                    IsComplete = true;
                }
                else
                {
                    //часть заявки исполнилась, отмечаем время и ожидаем сделок
                    if (!OrderIsComplete)
                    {
                        OrderCompleteTime = DateTime.Now;
                    }
                }
            }
            else if (order.State == OrderState.Complete)
            {
                // OrderCompleteTime is stamped once; it starts the trades timeout in OnTimer, so
                // restamping would extend the wait.
                if (!OrderIsComplete)
                {
                    OrderCompleteTime = DateTime.Now;
                }
            }
        }

        public void OnStopOrder(IStopOrder stop_order)
        {
            StopOrder = stop_order;
            // StopOrderReceived stops the stop-order receive timeout in OnTimer.
            StopOrderReceived = true;

            if (Quantity == 0)
            {
                Quantity = stop_order.Quantity;
            }

            if (!Operation.HasValue)
            {
                Operation = stop_order.Operation;
            }

            if (ChainType == ChainType.NewStopOrder)
            {
                if (OrderNum == 0)
                {
                    StopOrderNum = stop_order.OrderNum;
                }
            }

            if (stop_order.State == OrderState.Killed) //Если стоп-заявка снята
            {
                if (stop_order.Balance == stop_order.Quantity) //Если объем исполнения 0
                {
                    IsComplete = true; //транзакция помечается завершенной
                }
            }
            else if (stop_order.State == OrderState.Complete)  //Если стоп-заявка исполнилась
            {
                //если не отмечено время исполнения стоп-заявки, то отмечаем
                if (!StopOrderIsComplete)
                {
                    // This time starts the LinkedOrderReceiveTimeOut countdown in OnTimer while
                    // the order spawned by the stop order is still missing.
                    StopOrderCompleteTime = DateTime.Now;
                }
                //Проставим номер порожденной заявки, если ее номер получен раньше
                if (OrderNum == 0 && stop_order.LinkedOrder != 0)
                {
                    // A LinkedOrder of 0 means no spawned order number is known, so only a
                    // non-zero value is taken.
                    OrderNum = stop_order.LinkedOrder;
                }
            }
        }

        public void OnTrade(ITrade trade)
        {
            if (!Operation.HasValue)
            {
                Operation = trade.Operation;
            }

            //Сохраним сделку
            if (!Trades.ContainsKey(trade.TradeNum))
            {
                // A repeated TradeNum keeps the first trade object; the later copy is ignored.
                Trades.Add(trade.TradeNum, trade);
            }
            //Если обработка транзакции не завершена, то проверим выполнение условия завершения
            if (!IsComplete)
            {
                // With Quantity still 0 the target is unknown, so trades alone cannot complete the
                // chain here; e.g. Quantity 10 with trades of 3 and 7 sums to 10 and completes it.
                if (Quantity != 0)
                {
                    if (Trades.Count > 0)
                    {
                        int TradesQuantity = Trades.Values.Sum(t => t.Quantity);
                        if (TradesQuantity == Quantity)
                        {
                            IsComplete = true;

                            //Отмечаем время получения стоп-заявки, если она завершена но не отметлено, что у нее все есть
                            if (ChainType == ChainType.NewStopOrder && !StopOrderIsComplete)
                            {
                                // Completion by trades implies the stop order and order finished,
                                // so their times are stamped if their own events have not done so
                                // yet.
                                StopOrderCompleteTime = DateTime.Now;
                            }

                            //Отмечаем время получения заявки, если она завершена, но не отмечено, что у нее все есть
                            if (ChainType == ChainType.NewOrder || ChainType == ChainType.NewStopOrder)
                            {
                                if (!OrderIsComplete)
                                {
                                    OrderCompleteTime = DateTime.Now;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void OnTimer()
        {
            // Once complete, no timeout can fire again, so a finished chain logs nothing further.
            if (IsComplete)
            {
                return;
            }

            // Same full-fill check as OnTrade, repeated here because trades may have arrived
            // before Quantity became known.
            if (ChainType == ChainType.NewOrder || ChainType == ChainType.NewStopOrder) //Выполняем проверку только для этих типов транзакций, когда бумаги действительно труются
            {
                if(Quantity != 0)
                {
                    if (Trades.Count > 0)
                    {
                        int TradesQuantity = Trades.Values.Sum(t => t.Quantity);
                        if (TradesQuantity == Quantity)
                        {
                            IsComplete = true;
                            return;
                        }
                        else
                        {

                            if (OrderIsComplete)
                            {
                                if (Order != null)
                                {
                                    // For a partly filled order, trades matching the filled part
                                    // also end the chain; e.g. Quantity 10, Balance 4: trades
                                    // summing to 6 complete it.
                                    if (Order.Balance < Order.Quantity) //Заявка исполнилась себя
                                    {
                                        if (TradesQuantity == Order.Quantity - Order.Balance)
                                        {
                                            IsComplete = true;
                                            return;
                                        }
                                    }
                                }
                            } 
                        }
                    }
                }
            }

            // The reply timeout counts from CreatedTime; the chain fails if no reply, null or not,
            // has arrived within TransactionTimeOut seconds.
            if (!ReplyIsReceived)
            {
                if (CreatedTime.AddSeconds(TransactionTimeOut) < DateTime.Now)
                {
                    Components.Log.LogHelper.Add($"Контроль транзакций TID:{TransID}. Ответ на транзакцию не получен вовремя ({TransactionTimeOut} сек.)", Components.Log.LogIcon.Warning);
                    IsSuccess = false;
                    IsComplete = true;
                }
            }

            if (ChainType == ChainType.NewOrder)
            {
                if (!OrderReceived)
                {
                    // AddSeconds on DateTime.MaxValue would throw ArgumentOutOfRangeException, so
                    // the order timeout is only measured once a reply time exists.
                    if (ReplyTime != DateTime.MaxValue)
                    {
                        if (ReplyTime.AddSeconds(OrderReceiveTimeOut) < DateTime.Now)
                        {
                            Components.Log.LogHelper.Add($"Контроль транзакций TID:{TransID}. Информация о заявке не получена вовремя ({OrderReceiveTimeOut} сек.)", Components.Log.LogIcon.Warning);
                            IsSuccess = false;
                            IsComplete = true;
                        }
                    }
                }
            }

            // A NewStopOrder chain has two waits: for the stop order after the reply, and for its
            // spawned order after the stop order completed.
            if (ChainType == ChainType.NewStopOrder)
            {
                if (!StopOrderReceived)
                {
                    if (ReplyTime != DateTime.MaxValue)
                    {
                        if (ReplyTime.AddSeconds(OrderReceiveTimeOut) < DateTime.Now)
                        {
                            Components.Log.LogHelper.Add($"Контроль транзакций TID:{TransID}. Информация о стоп-заявке не получена вовремя ({OrderReceiveTimeOut} сек.)", Components.Log.LogIcon.Warning);
                            IsSuccess = false;
                            IsComplete = true;
                        }
                    }
                }

                if (!OrderReceived)
                {
                    if (StopOrderIsComplete)
                    {
                        // StopOrderCompleteTime is known to be set here, since StopOrderIsComplete
                        // was checked, so AddSeconds cannot overflow.
                        if (StopOrderCompleteTime.AddSeconds(LinkedOrderReceiveTimeOut) < DateTime.Now)
                        {
                            Components.Log.LogHelper.Add($"Контроль транзакций TID:{TransID}. Информация о порожденной заявке №{OrderNum} не получена вовремя ({LinkedOrderReceiveTimeOut} сек.)", Components.Log.LogIcon.Warning);
                            IsSuccess = false;
                            IsComplete = true;
                        }
                    }
                }
            }

            // The trades timeout counts from OrderCompleteTime, covering both a completed order
            // and a partly filled, killed one.
            if (ChainType == ChainType.NewOrder || ChainType == ChainType.NewStopOrder)
            {
                if (OrderIsComplete)
                {
                    if (OrderCompleteTime.AddSeconds(TradesReceiveTimeOut) < DateTime.Now)
                    {
                        Components.Log.LogHelper.Add($"Контроль транзакций TID:{TransID}. Информация о сделках не получена вовремя ({TradesReceiveTimeOut} сек.), заявка №{OrderNum}", Components.Log.LogIcon.Warning);
                        IsSuccess = false;
                        IsComplete = true;
                    }
                }
            }
        }

        public override string ToString()
        {
            // An Operation with no value prints as NA.
            return $"{ChainID},{ChainType},T:{TransID},O:{OrderNum},SO:{StopOrderNum},OP:{((Operation == null) ? "NA" : Operation.ToString())},IsComplete:{IsComplete}";
        }
    }

    #region ChainCompleteEventArgs
    /// <summary>
    /// The ID and success flag are copied when the chain first completes, so handlers see those
    /// values as they stood at that moment.
    /// </summary>
    public class ChainCompleteEventArgs : EventArgs
    {
        public long ChainID { get; }
        public bool IsSuccess { get; }

        public ChainCompleteEventArgs(long ChainID, bool IsSuccess)
        {
            this.ChainID = ChainID;
            this.IsSuccess = IsSuccess;
        }
    }
    #endregion ChainCompleteEventArgs
}
