/*
 * Manages an iceberg order: one large order split into parts that are sent to the exchange one at
 * a time through the shared connector. A periodic OnTimer call drives Main, which either watches
 * the part currently in flight or, once none is open, sends the next unsent part after an optional
 * pause. OnOrder feeds exchange order updates back in to track the remaining balance and the
 * completion of each part. All mutable state is guarded by one lock object. Each change of state,
 * balance or parts is announced through OrderChanged with a cloned snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StrategyInterface;
using IxriLia.Connector;

namespace IxriLia.Components.AlgoOrders
{
    public sealed class IcebergOrder : IAlgoOrderExtended
    {
        #region events
        public event EventHandler<AlgoOrderChangedEventArgs> OrderChanged;

        /// <summary>
        /// Handlers receive a Clone rather than this instance, so they read a snapshot of the parts
        /// and not the live list. BeginInvoke runs them asynchronously, so the caller, which often
        /// holds the lock, does not wait for them.
        /// </summary>
        private void OrderChangedCall(AlgoOrderChangedType ChangedType)
        {
            if (OrderChanged != null)
            {
                OrderChanged.BeginInvoke(this, new AlgoOrderChangedEventArgs((IAlgoOrderExtended)Clone(), ChangedType), null, null);
            }
        }
        #endregion events

        #region members

        /// <summary>
        /// Monitor locks are reentrant, so the property setters can lock again when called from
        /// methods that already hold this lock.
        /// </summary>
        private readonly object LockObject = new object();

        private decimal _Price;

        private int _Quantity;

        private OrderState _State;

        private int _Balance;

        private int _IcebergDelay;

        private DateTime _CompleteTime;

        /// <summary>
        /// Kept so ChangeOrder can recompute the average price after the parts are replaced.
        /// </summary>
        private decimal StepPrice;
        #endregion members

        #region properties
        public AlgoOrderType OrderType { get; }

        public DateTime Datetime { get; }

        public Operation Operation { get; }

        public string Account { get; }

        public string ClientCode { get; }

        public string SecCode { get; }

        public string ClassCode { get; }

        public ExchangeType Exchange { get; }

        public long OrderNum { get; }

        /// <summary>
        /// Always 0 for the iceberg itself; each part records its own transaction id when it is
        /// sent.
        /// </summary>
        public long TransID { get; }

        public decimal Price
        {
            get
            {
                lock (LockObject)
                {
                    return _Price;
                }
            }

            private set
            {
                lock (LockObject)
                {
                    if (_Price != value)
                    {
                        _Price = value;
                    }
                }
            }
        }

        public int Quantity
        {
            get
            {
                lock (LockObject)
                {
                    return _Quantity;
                }
            }

            private set
            {
                lock (LockObject)
                {
                    if (_Quantity != value)
                    {
                        _Quantity = value;
                    }
                }
            }
        }

        public OrderState State
        {
            get
            {
                lock (LockObject)
                {
                    return _State;
                }
            }
            private set
            {
                lock (LockObject)
                {
                    // The events below fire only on an actual transition, so assigning the same
                    // state twice raises nothing.
                    if (_State != value)
                    {
                        _State = value;                        

                        // Both end states set CompleteTime to the current server time.
                        if (_State == OrderState.Complete || _State == OrderState.Killed)
                        {
                            CompleteTime = ConnectorHelper.Connector.ServerDateTime;
                        }

                        if (_State == OrderState.Complete)
                        {
                            OrderChangedCall(AlgoOrderChangedType.Complete);
                        }

                        if (_State == OrderState.Killed)
                        {
                            OrderChangedCall(AlgoOrderChangedType.Killed);
                        }
                    }
                }
            }
        }

        public int Balance
        {
            get
            {
                lock (LockObject)
                {
                    return _Balance;
                }
            }
            private set
            {
                lock (LockObject)
                {
                    // A Transaction event is raised only when the value really changes, so
                    // repeated identical order updates stay silent.
                    if (_Balance != value)
                    {
                        _Balance = value;
                        OrderChangedCall(AlgoOrderChangedType.Transaction);
                    }
                }
            }
        }

        public int IcebergDelay
        {
            get
            {
                lock (LockObject)
                {
                    return _IcebergDelay;
                }
            }
            private set
            {
                lock (LockObject)
                {
                    if (_IcebergDelay != value)
                    {
                        _IcebergDelay = value;
                    }
                }
            }
        }

        public DateTime CompleteTime 
        { 
            get 
            {
                lock (LockObject)
                {                    
                    return _CompleteTime;
                }
            }
            private set
            {                
                lock (LockObject)
                {                    
                    _CompleteTime = value;
                }
            }
        }

        public TransOwner Owner { get; }

        public object Tag { get; }

        public string KillReason { get; private set; } = String.Empty;

        public TransOwner KillOwner { get; private set; }

        /// <summary>
        /// Sending order follows list order: Main sends the first part with TransID 0 and watches
        /// the last sent part that is not complete.
        /// </summary>
        private List<AlgoOrderPart> Parts { get; set; }

        #endregion properties


        /// <summary>
        /// The incoming parts are cloned, so later edits by the caller do not reach this order.
        /// Balance starts equal to the full quantity, and CompleteTime stays at DateTime.MaxValue
        /// until an end state is reached.
        /// </summary>
        public IcebergOrder (ISettings S, decimal StepPrice, TransOwner Owner, Operation Operation, long OrderNum, AlgoOrderPart[] Parts, int IcebergDelay, object Tag = null)
        {
            this.Owner = Owner;
            this.Tag = Tag;
            this.StepPrice = StepPrice;
            this.Exchange = S.Exchange;
            this.Account = S.Account;
            this.ClientCode = S.ClientCode;
            this.SecCode = S.SecCode;
            this.ClassCode = S.ClassCode;
            this.Parts = Parts.Select(p => (AlgoOrderPart)p.Clone()).ToList();
            this.Operation = Operation;
            this.OrderNum = OrderNum;
            this._IcebergDelay = IcebergDelay;
            this._Price = AlgoOrdersHelper.CalculateAveragePrice(StepPrice, Parts);
            this._Quantity = Parts.Sum(p => p.Quantity);
            this._Balance = Quantity;
            this.Datetime = ConnectorHelper.Connector.ServerDateTime;
            this._CompleteTime = DateTime.MaxValue;
            this.TransID = 0;
            this._State = OrderState.Active;
        }
        
        /// <summary>
        /// Expected to be called repeatedly. All of the send and timeout logic lives in Main, so
        /// without these calls nothing is ever sent.
        /// </summary>
        public void OnTimer()
        {
            if (State == OrderState.Active)
            {
                Main();
            }
        }

        public void OnOrder(IOrder order)
        {
            // Account, class and security must match. The client code is compared only when the
            // exchange is not FORTS, and updates without a transaction id are ignored.
            if (State == OrderState.Active && order.TransID != 0 && Account == order.Account &&
                (Exchange == ExchangeType.FORTS || ClientCode == order.ClientCode) && ClassCode == order.ClassCode && SecCode == order.SecCode)
            {
                lock (LockObject)
                {
                    // SingleOrDefault throws if more than one part carries the same transaction
                    // id.
                    var part = Parts.SingleOrDefault(p => p.TransID == order.TransID);
                    if (part != null)
                    {
                        part.Order = order;
                        // A part with no order update yet still counts at its full quantity.
                        // Example: parts of 10 and 15, the first order with balance 4 and the
                        // second not yet seen, gives 4 + 15 = 19.
                        Balance = Parts.Sum(p => p.Order != null ? p.Order.Balance : p.Quantity);
                        // Losing any one exchange order kills the whole iceberg, with the order
                        // number added to the reason.
                        if (order.State == OrderState.Killed)
                        {
                            KillReason = string.Format("была снята связанная заявка {0}", order.OrderNum);
                            State = OrderState.Killed;
                        }
                        if (order.State == OrderState.Complete)
                        {                            
                            // This timestamp is what Main measures IcebergDelay from before
                            // sending the next part.
                            part.CompleteTime = ConnectorHelper.Connector.ServerDateTime;
                            if (Parts.All(p => p.IsComplete))
                            {
                                State = OrderState.Complete;
                            }
                        }
                    }
                }
            }
        }

        private void Main()
        {
            lock (LockObject)
            {
                // Finds the part already sent but not finished. While one exists, no new part is
                // sent, so at most one part is in flight.
                var part = Parts.LastOrDefault(p => p.TransID != 0 && !p.IsComplete);
                if (part != null)
                {
                    if (part.Order == null)
                    {
                        var t = ConnectorHelper.Connector.getTransaction(Account, part.TransID);
                        // No transaction record 10 seconds after sending is treated as a lost
                        // request, and the iceberg is killed.
                        if (t == null && part.SendTime.AddSeconds(10) < ConnectorHelper.Connector.ServerDateTime)
                        {
                            KillReason = string.Format("ответ на транзакцию не получен вовремя ({0} сек.)", 10);
                            State = OrderState.Killed;
                            return;
                        }

                        if (t != null)
                        {
                            // Any status other than sent or success means the exchange rejected
                            // the request, and its result message becomes the kill reason.
                            if (t.Status != TransactionStatus.SentToQUIK && t.Status != TransactionStatus.Success)
                            {
                                KillReason = string.Format("при отправке заявки возникла ошибка: {0}", t.ResultMsg);
                                State = OrderState.Killed;
                                return;
                            }

                            // The transaction was accepted, but without an order update within 20
                            // seconds of sending, the iceberg is killed.
                            if (part.SendTime.AddSeconds(20) < ConnectorHelper.Connector.ServerDateTime)
                            {
                                KillReason = string.Format("информация о связанной заявке не получена вовремя ({0} сек).", 20);
                                State = OrderState.Killed;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    var partitem = Parts.FirstOrDefault(p => p.TransID == 0);
                    if (partitem != null)
                    {
                        // Example: with IcebergDelay 5 and the last part completed at time T,
                        // every tick before T + 5 seconds returns early, and the part goes out on
                        // the first tick after that.
                        if (IcebergDelay != 0)
                        {
                            var lastcomplete = Parts.LastOrDefault(p => p.IsComplete);
                            if (lastcomplete != null && lastcomplete.CompleteTime.AddSeconds(IcebergDelay) > ConnectorHelper.Connector.ServerDateTime)
                            {
                                return;
                            }
                        }

                        // Parts are sent under TransOwner.Connector. The returned id links later
                        // OnOrder updates back to this part.
                        partitem.TransID = ConnectorHelper.Connector.SendOrder(Account, ClientCode, ClassCode, SecCode, Operation, partitem.Price, partitem.Quantity,
                                            TransOwner.Connector, string.Empty);
                        partitem.SendTime = ConnectorHelper.Connector.ServerDateTime;                        
                    }
                }
            }
        }

        public void ChangeOrder(AlgoOrderPart[] Parts, int IcebergDelay)
        {
            lock (LockObject)
            {
                // Parts that may not be edited are always kept. An incoming part replaces nothing
                // whose Id is already among the kept ones, so duplicates by Id are dropped.
                List<AlgoOrderPart> nlist = this.Parts.Where(p => !p.AllowEdit).ToList();
                var ro = Parts.Where(p => !nlist.Any(c => c.Id == p.Id)).ToArray();
                // The caller's part objects are stored as given, without the cloning the
                // constructor does.
                nlist.AddRange(ro);
                this.Parts = nlist;
                this.IcebergDelay = IcebergDelay;
                // These fields are written directly to skip the setters, and Balance is reset to
                // the full new quantity. A single Transaction event is raised after the lock is
                // released.
                this._Price = AlgoOrdersHelper.CalculateAveragePrice(StepPrice, this.Parts.ToArray());
                this._Quantity = this.Parts.Sum(p => p.Quantity);
                this._Balance = Quantity;
            }
            OrderChangedCall(AlgoOrderChangedType.Transaction);
        }


        /// <summary>
        /// Returns copies made by each part's Clone, so callers cannot change the internal list or
        /// its items through the result.
        /// </summary>
        public AlgoOrderPart[] GetParts()
        {
            lock (LockObject)
            {
                return Parts.Select(p => (AlgoOrderPart)p.Clone()).ToArray();
            }
        }

        public void KillOrder(TransOwner Owner, string Reason)
        {
            lock (LockObject)
            {
                // The state is set to Killed before the exchange orders are cancelled. Because
                // OnOrder only reacts while Active, the cancellation updates that follow are
                // ignored.
                if (State == OrderState.Active)
                {
                    KillOwner = Owner;
                    KillReason = Reason;
                    State = OrderState.Killed;
                    // Only active exchange orders whose transaction id belongs to one of this
                    // iceberg's parts are cancelled.
                    foreach (var o in ConnectorHelper.Connector.getActiveOrders(ClientCode, Account, ClassCode, SecCode)
                        .Where(o => o.TransID != 0 && Parts.Any(p => p.TransID == o.TransID)).ToArray())
                    {
                        ConnectorHelper.Connector.KillOrder(Account, ClassCode, SecCode, o.OrderNum, TransOwner.Connector, "снятие айсберг заявки");
                    }
                }
            }
        }

        public object Clone()
        {
            lock (LockObject)
            {
                // MemberwiseClone copies fields shallowly, so the clone shares the same lock
                // object reference. The parts list is rebuilt from cloned items so the snapshot
                // does not share it.
                var n = (IcebergOrder)MemberwiseClone();
                n.Parts = Parts.Select(p => (AlgoOrderPart)p.Clone()).ToList();
                return n;
            }
        }

        public override string ToString()
        {
            // The last figure is the filled amount. Example: Quantity 25 with Balance 19 shows
            // 25/6.
            return string.Format("А {0} {1} ({2}/{3})", Operation, Price, Quantity, (Quantity - Balance));
        }
    }
}
