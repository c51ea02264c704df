/*
 * Runs one buy or sell as a ladder of parts, each with its own trigger level, price and quantity,
 * and sends those parts to the exchange through ConnectorHelper.Connector as bid and offer allow.
 * A timer calls Main, which does one of two things: while any sent part is unfinished it only
 * checks transaction replies and timeouts, otherwise it reads the quotes and sends the next part
 * or parts according to Direction. Exchange reports arrive through OnOrder, which attaches each
 * report to its part by TransID, recomputes Balance and moves the ladder to Killed or Complete.
 * LockObject guards the parts and backing fields, and each state or balance change raises
 * OrderChanged with a snapshot.
 */
using IxriLia.Connector;
using StrategyInterface;
using System;
using System.Linq;
using System.Collections.Generic;

namespace IxriLia.Components.AlgoOrders
{
    public sealed class LadderOrder : IAlgoOrderExtended
    {
        public event EventHandler<AlgoOrderChangedEventArgs> OrderChanged;

        /// <summary>
        /// Handlers receive a Clone taken at the moment of the call, so later changes to this
        /// ladder do not alter what they see. BeginInvoke starts them without waiting, and the
        /// caller is often still inside LockObject at that point.
        /// </summary>
        private void OrderChangedCall(AlgoOrderChangedType ChangedType)
        {
            OrderChanged?.BeginInvoke(this, new AlgoOrderChangedEventArgs((IAlgoOrderExtended)Clone(), ChangedType), null, null);
        }

        /// <summary>
        /// Server time at construction, fixed for the life of the ladder.
        /// </summary>
        public DateTime Datetime { get; }
        public Operation Operation { get; }
        public string Account { get; }
        public string ClientCode { get; }
        public string SecCode { get; }
        public string ClassCode { get; }
        public ExchangeType Exchange { get; }
        public long OrderNum { get; }
        /// <summary>
        /// The ladder itself always has TransID 0; each part carries the TransID of its own
        /// exchange order.
        /// </summary>
        public long TransID { get; }

        private decimal _Price;
        /// <summary>
        /// Average price of the parts, from AlgoOrdersHelper.CalculateAveragePrice, set in the
        /// constructor and again in ChangeOrder.
        /// </summary>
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

        private int _Quantity;
        /// <summary>
        /// Total quantity over all parts, recomputed whenever the part list changes.
        /// </summary>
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

        private OrderState _State;
        /// <summary>
        /// Starts as Active, and every path that ends the ladder goes through this setter, so it is
        /// where events are raised.
        /// </summary>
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
                    if (_State != value)
                    {
                        _State = value;

                        // Any terminal state sets CompleteTime to the current server time; the raise
                        // below fires only once per transition because of the inequality check.
                        if (_State == OrderState.Complete || _State == OrderState.Killed)
                        {
                            // This runs while the lock is still held, so the CompleteTime setter
                            // re-enters LockObject on the same thread, which C# lock allows.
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

        private int _Balance;
        /// <summary>
        /// Unfilled quantity of the whole ladder, with the same meaning as an order balance, so
        /// Quantity minus Balance is the filled amount.
        /// </summary>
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
                    if (_Balance != value)
                    {
                        _Balance = value;
                        // Fires only on a real change, so a report that leaves the sum unchanged
                        // raises no Transaction event.
                        OrderChangedCall(AlgoOrderChangedType.Transaction);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses whether parts are released one at a time as the market passes each level, or by
        /// the simultaneous rules in Main.
        /// </summary>
        public LadderDirection Direction { get; }
        public bool InstantlyCreateOrders { get; }

        public AlgoOrderType OrderType { get; } = AlgoOrderType.Ladder;

        /// <summary>
        /// Every locked member and every property setter takes this same object. Monitor locks are
        /// reentrant, so setters called from inside locked methods do not deadlock.
        /// </summary>
        private readonly object LockObject = new object();

        private DateTime _CompleteTime;
        /// <summary>
        /// Stays DateTime.MaxValue until the ladder reaches Complete or Killed.
        /// </summary>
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
        /// <summary>
        /// KillOwner is set only by KillOrder; KillReason is set on every path that kills the
        /// ladder.
        /// </summary>
        public TransOwner KillOwner { get; private set; }
        public string KillReason { get; private set; } = string.Empty;

        /// <summary>
        /// Working copies of the parts, replaced as a whole by ChangeOrder. A part with TransID 0
        /// has not been sent yet.
        /// </summary>
        private List<AlgoOrderPart> Parts { get; set; }

        private readonly decimal StepPrice;
        public LadderOrder(ISettings S, decimal StepPrice, TransOwner Owner, Operation Operation, long OrderNum, AlgoOrderPart[] Parts, LadderDirection Direction, bool InstantlyCreateOrders, object Tag = null)
        {
            this.Owner = Owner;
            this.Tag = Tag;

            this.StepPrice = StepPrice;

            this.Exchange = S.Exchange;
            this.Account = S.Account;
            this.ClientCode = S.ClientCode;
            this.SecCode = S.SecCode;
            this.ClassCode = S.ClassCode;

            // Parts are cloned so the caller's array can change without affecting the ladder.
            this.Parts = Parts.Select(p => (AlgoOrderPart)p.Clone()).ToList();
            this.Operation = Operation;
            this.OrderNum = OrderNum;
            this.Direction = Direction;
            // Instant creation only applies to simultaneous ladders: Sequentially with true still
            // gives false.
            this.InstantlyCreateOrders = (Direction == LadderDirection.Simultaneously) && InstantlyCreateOrders;

            // Backing fields are set directly so that no OrderChanged event fires during
            // construction.
            _Price = AlgoOrdersHelper.CalculateAveragePrice(StepPrice, Parts);
            _Quantity = Parts.Sum(p => p.Quantity);
            // Nothing is filled yet, so the whole quantity is outstanding.
            _Balance = Quantity;

            Datetime = ConnectorHelper.Connector.ServerDateTime;
            _CompleteTime = DateTime.MaxValue;
            TransID = 0;
            _State = OrderState.Active;
        }

        /// <summary>
        /// Timer entry point; all sending and all timeout checking happen in Main on this call.
        /// </summary>
        public void OnTimer()
        {
            Main();
        }

        /// <summary>
        /// A report is used only while the ladder is Active, has a nonzero TransID, and matches
        /// account, client code (skipped on MICEX), class code and security code.
        /// </summary>
        public void OnOrder(IOrder order)
        {
            if ((State == OrderState.Active) && (order.TransID != 0))
            {
                if (Account == order.Account)
                {
                    if ((Exchange == ExchangeType.MICEX) || (ClientCode == order.ClientCode))
                    {
                        if ((ClassCode == order.ClassCode) && (SecCode == order.SecCode))
                        {
                            lock (LockObject)
                            {
                                // SingleOrDefault expects at most one part per TransID; a report
                                // matching no part is ignored.
                                AlgoOrderPart matchingPart = Parts.SingleOrDefault(p => p.TransID == order.TransID);

                                if (matchingPart != null)
                                {
                                    matchingPart.Order = order;
                                    // Parts without a report count at full quantity. Example:
                                    // parts of 5, 3 and 2 where the first reports balance 1 give 1
                                    // + 3 + 2 = 6.
                                    Balance = Parts.Sum(p => p.Order?.Balance ?? p.Quantity);

                                    if (order.State == OrderState.Killed)
                                    {
                                        // A single killed part ends the whole ladder: every
                                        // still-active exchange order whose TransID belongs to a
                                        // part is cancelled. ToArray fixes the list before any
                                        // kill is sent.
                                        foreach (IOrder activeOrder in ConnectorHelper.Connector.getActiveOrders(ClientCode, Account, ClassCode, SecCode).Where(o => o.TransID != 0 && Parts.Any(p => p.TransID == o.TransID)).ToArray())
                                        {
                                            ConnectorHelper.Connector.KillOrder(Account, ClassCode, SecCode, activeOrder.OrderNum, TransOwner.Connector, "снятие лестницы заявок");
                                        }

                                        // The reason is set before State so that the snapshot
                                        // raised by the State setter already carries it.
                                        KillReason = $"была снята связанная заявка {order.OrderNum}";
                                        State = OrderState.Killed;
                                    }

                                    if (order.State == OrderState.Complete)
                                    {
                                        matchingPart.CompleteTime = ConnectorHelper.Connector.ServerDateTime;

                                        // The ladder completes only when every part reports
                                        // IsComplete, not just the one in this report.
                                        if (Parts.All(p => p.IsComplete))
                                        {
                                            State = OrderState.Complete;
                                        }
                                    }
                                }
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
                // Parts that were sent and are not finished. While any exist, no new part is sent
                // on this tick, so sending waits for earlier parts to finish.
                AlgoOrderPart[] checkParts = Parts.Where(p => (p.TransID != 0) && !p.IsComplete).ToArray();

                if (checkParts.Length > 0)
                {
                    foreach (AlgoOrderPart part in checkParts)
                    {
                        // Only parts with no exchange report yet are checked against the timeouts.
                        if (part.Order == null)
                        {
                            ITransactionReply reply = ConnectorHelper.Connector.getTransaction(Account, part.TransID);

                            // With no reply, the ladder waits until 10 seconds after SendTime and
                            // is then killed. Before that it simply retries on the next tick.
                            if (((reply == null) && (part.SendTime.AddSeconds(10) < ConnectorHelper.Connector.ServerDateTime)))
                            {
                                KillReason = $"ответ на транзакцию не получен вовремя ({10} сек.)";
                                State = OrderState.Killed;
                            }
                            else if (reply != null)
                            {
                                // A reply with any status other than Success or SentToQUIK kills
                                // the ladder with the reply's message. A good reply still needs an
                                // order report within 20 seconds of sending.
                                if ((reply.Status != TransactionStatus.Success) && (reply.Status != TransactionStatus.SentToQUIK))
                                {
                                    KillReason = $"при отправке заявки возникла ошибка: {reply.ResultMsg}";
                                    State = OrderState.Killed;
                                }
                                else if ((part.SendTime.AddSeconds(20) < ConnectorHelper.Connector.ServerDateTime))
                                {
                                    KillReason = $"информация о связанной заявке не получена вовремя ({20} сек).";
                                    State = OrderState.Killed;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Bid and offer are read on every sending tick. A zero in either is treated as
                    // no quote and kills the ladder.
                    decimal bid = ConnectorHelper.Connector.getParam<decimal>(ClassCode, SecCode, SecurityParams.Bid);

                    decimal ask = ConnectorHelper.Connector.getParam<decimal>(ClassCode, SecCode, SecurityParams.Offer);

                    if (bid == 0)
                    {
                        KillReason = $"для {SecCode}/{ClassCode} Bid=0";
                        State = OrderState.Killed;
                    }
                    else if (ask == 0)
                    {
                        KillReason = $"для {SecCode}/{ClassCode} Offer=0";
                        State = OrderState.Killed;
                    }
                    else
                    {
                        // Parts are released in list order: this is always the first part that is
                        // still unsent.
                        AlgoOrderPart notSendPart = Parts.FirstOrDefault(p => (p.TransID == 0));

                        if (notSendPart != null)
                        {
                            if ((Direction == LadderDirection.Sequentially))
                            {
                                // Sequential rule: a buy part goes out when ask is at or above its
                                // Level, a sell part when bid is at or below it. Example: a buy at
                                // Level 100 with ask 101 is sent at the part's own Price.
                                if (((Operation == Operation.Buy) && (ask >= notSendPart.Level)) || ((Operation == Operation.Sell) && (bid <= notSendPart.Level)))
                                {
                                    // The returned TransID marks the part as sent, and SendTime
                                    // starts the 10 and 20 second timeouts checked above.
                                    notSendPart.TransID = ConnectorHelper.Connector.SendOrder(Account, ClientCode, ClassCode, SecCode, Operation, notSendPart.Price, notSendPart.Quantity, TransOwner.Connector, string.Empty);
                                    notSendPart.SendTime = ConnectorHelper.Connector.ServerDateTime;
                                }
                            }
                            else
                            {
                                if (InstantlyCreateOrders)
                                {
                                    // Sends every unsent part in one tick; a part whose send returned 0 is
                                    // sent again on a later tick, and the parts already sent are not.
                                    foreach (AlgoOrderPart part in Parts.Where(p => p.TransID == 0).ToArray())
                                    {
                                        part.TransID = ConnectorHelper.Connector.SendOrder(Account, ClientCode, ClassCode, SecCode, Operation, part.Price, part.Quantity, TransOwner.Connector, string.Empty);
                                        part.SendTime = ConnectorHelper.Connector.ServerDateTime;
                                    }
                                }
                                else
                                {
                                    // Simultaneous rule, the reverse of the sequential one: a buy
                                    // part goes out when bid is at or below its Level, a sell part
                                    // when ask is at or above it. Example: a buy at Level 100 with
                                    // bid 99.5 is sent.
                                    if (((Operation == Operation.Buy) && (bid <= notSendPart.Level)) || ((Operation == Operation.Sell) && (ask >= notSendPart.Level)))
                                    {
                                        notSendPart.TransID = ConnectorHelper.Connector.SendOrder(Account, ClientCode, ClassCode, SecCode, Operation, notSendPart.Price, notSendPart.Quantity, TransOwner.Connector, string.Empty);
                                        notSendPart.SendTime = ConnectorHelper.Connector.ServerDateTime;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps every current part whose AllowEdit is false, then appends each incoming part whose
        /// Id is not among those kept. Editable parts missing from the input are dropped. Example:
        /// current A (locked) and B (editable) with input A' and C give A and C.
        /// </summary>
        public void ChangeOrder(AlgoOrderPart[] Parts)
        {
            lock (LockObject)
            {
                List<AlgoOrderPart> newParts = this.Parts.Where(p => !p.AllowEdit).ToList();

                AlgoOrderPart[] edParts = Parts.Where(p => !newParts.Any(c => c.Id == p.Id)).ToArray();

                newParts.AddRange(edParts);

                this.Parts = newParts;

                _Price = AlgoOrdersHelper.CalculateAveragePrice(StepPrice, this.Parts.ToArray());
                _Quantity = this.Parts.Sum(p => p.Quantity);
                // Balance is reset to the new total rather than rebuilt from part reports. The
                // fields are written directly, and the single event is raised after the lock is
                // released.
                _Balance = Quantity;
            }

            OrderChangedCall(AlgoOrderChangedType.Transaction);
        }

        public AlgoOrderPart[] GetParts()
        {
            lock (LockObject)
            {
                // Callers get clones, so they cannot change the live parts.
                return Parts.Select(p => (AlgoOrderPart)p.Clone()).ToArray();
            }
        }

        public void KillOrder(TransOwner Owner, string Reason)
        {
            lock (LockObject)
            {
                // Only an Active ladder can be killed; later calls do nothing.
                if (State == OrderState.Active)
                {
                    // Owner and reason are stored before State changes so that the Killed snapshot
                    // includes them.
                    KillOwner = Owner;
                    KillReason = Reason;
                    State = OrderState.Killed;

                    // Cancels each exchange order still active for any part of this ladder, as
                    // OnOrder does when a part is killed.
                    foreach (IOrder activeOrder in ConnectorHelper.Connector.getActiveOrders(ClientCode, Account, ClassCode, SecCode).Where(o => o.TransID != 0 && Parts.Any(p => p.TransID == o.TransID)).ToArray())
                    {
                        ConnectorHelper.Connector.KillOrder(Account, ClassCode, SecCode, activeOrder.OrderNum, TransOwner.Connector, "снятие лестницы заявок");
                    }
                }
            }
        }

        public object Clone()
        {
            lock (LockObject)
            {
                // MemberwiseClone copies every field, so the copy shares LockObject and the event
                // handlers. Only Parts is rebuilt with copies of each part.
                LadderOrder order = (LadderOrder)MemberwiseClone();
                order.Parts = Parts.Select(p => (AlgoOrderPart)p.Clone()).ToList();
                return order;
            }
        }

        public override string ToString()
        {
            // Shows total quantity and filled quantity. Example: Quantity 10 and Balance 6 give
            // (10/4).
            return $"Л {Operation} {Price} ({Quantity}/{Quantity - Balance})";
        }
    }

    /// <summary>
    /// Carries the ladder snapshot and the kind of change, and cannot be modified after
    /// construction.
    /// </summary>
    public class AlgoOrderChangedEventArgs : EventArgs
    {
        public IAlgoOrderExtended Order { get; }
        public AlgoOrderChangedType ChangedType { get; }

        public AlgoOrderChangedEventArgs(IAlgoOrderExtended Order, AlgoOrderChangedType ChangedType)
        {
            this.Order = Order;
            this.ChangedType = ChangedType;
        }
    }
}
