/*
 * Repeats the ladder logic of LadderOrder against an IConnectorAdapter passed to the constructor
 * instead of the shared connector, raising OrderChanged synchronously. OnOrder stores every report
 * in DeferredOrder, and Main replays it right after sending a part whose new TransID matches, so a
 * report that arrives before its part has a TransID still gets applied. Main runs no reply or
 * timeout checks: while any sent part is unfinished it does nothing. Price and Quantity are fixed
 * at construction, since there is no ChangeOrder here.
 */
using IxriLia.Connector;
using StrategyInterface;
using System;
using System.Linq;
using System.Collections.Generic;

namespace IxriLia.Components.AlgoOrders
{
    public class LadderTestOrder : IAlgoOrderExtended
    {
        public event EventHandler<AlgoOrderChangedEventArgs> OrderChanged;

        /// <summary>
        /// Invoke runs handlers on the calling thread before the setter returns, each with its own
        /// Clone.
        /// </summary>
        private void OrderChangedCall(AlgoOrderChangedType ChangedType)
        {
            OrderChanged?.Invoke(this, new AlgoOrderChangedEventArgs((IAlgoOrderExtended)Clone(), ChangedType));
        }

        public DateTime Datetime { get; }
        public Operation Operation { get; }
        public string Account { get; }
        public string ClientCode { get; }
        public string SecCode { get; }
        public string ClassCode { get; }
        public ExchangeType Exchange { get; }
        public long OrderNum { get; }
        public long TransID { get; }
        /// <summary>
        /// Average part price and total quantity, computed once in the constructor.
        /// </summary>
        public decimal Price { get; }
        public int Quantity { get; }

        private OrderState _State;
        /// <summary>
        /// Same transitions as the live ladder: CompleteTime is stamped, then Complete or Killed is
        /// raised once per change.
        /// </summary>
        public OrderState State
        {
            get
            {
                return _State;
            }
            private set
            {
                if (_State != value)
                {
                    _State = value;

                    // Any terminal state sets CompleteTime to the server time, as in the live
                    // variant.
                    if (_State == OrderState.Complete || _State == OrderState.Killed)
                    {
                        CompleteTime = Connector.ServerDateTime;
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

        private int _Balance;
        /// <summary>
        /// Unfilled quantity, summed the same way as in LadderOrder; a real change raises
        /// Transaction.
        /// </summary>
        public int Balance
        {
            get
            {
                return _Balance;
            }
            private set
            {
                if (_Balance != value)
                {
                    _Balance = value;
                    OrderChangedCall(AlgoOrderChangedType.Transaction);
                }
            }
        }

        public LadderDirection Direction { get; }
        public bool InstantlyCreateOrders { get; }

        public AlgoOrderType OrderType { get; } = AlgoOrderType.Ladder;

        /// <summary>
        /// DateTime.MaxValue until a terminal state is reached.
        /// </summary>
        public DateTime CompleteTime { get; private set; }
        public TransOwner Owner { get; }
        public object Tag { get; }
        public TransOwner KillOwner { get; private set; }
        public string KillReason { get; private set; } = string.Empty;

        private List<AlgoOrderPart> Parts { get; set; }

        private readonly decimal StepPrice;
        /// <summary>
        /// Adapter used for every quote, send, kill, active-order query and server time.
        /// </summary>
        private readonly IConnectorAdapter Connector;
        public LadderTestOrder(IConnectorAdapter TestConnector, ISettings S, decimal StepPrice, TransOwner Owner, Operation Operation, long OrderNum, AlgoOrderPart[] Parts, LadderDirection Direction, bool InstantlyCreateOrders, object Tag = null)
        {
            this.Connector = TestConnector;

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
            this.Direction = Direction;
            // True only for Simultaneously ladders that ask for it.
            this.InstantlyCreateOrders = (Direction == LadderDirection.Simultaneously) && InstantlyCreateOrders;

            Price = AlgoOrdersHelper.CalculateAveragePrice(StepPrice, Parts);
            Quantity = Parts.Sum(p => p.Quantity);
            _Balance = Quantity;

            Datetime = this.Connector.ServerDateTime;
            CompleteTime = DateTime.MaxValue;
            TransID = 0;
            _State = OrderState.Active;
        }

        public void OnTimer()
        {
            Main();
        }

        /// <summary>
        /// The most recent report given to OnOrder, kept whether or not it matched a part.
        /// </summary>
        private IOrder DeferredOrder;

        public void OnOrder(IOrder order)
        {
            // Stored before any filtering, so a report for a part that has not yet received its
            // TransID can be matched once Main sends that part.
            DeferredOrder = order;

            if ((State == OrderState.Active) && (order.TransID != 0))
            {
                if (Account == order.Account)
                {
                    if ((Exchange == ExchangeType.MICEX) || (ClientCode == order.ClientCode))
                    {
                        if ((ClassCode == order.ClassCode) && (SecCode == order.SecCode))
                        {
                            AlgoOrderPart matchingPart = Parts.SingleOrDefault(p => p.TransID == order.TransID);

                            if (matchingPart != null)
                            {
                                matchingPart.Order = order;
                                // Parts without a report count at full quantity. Example: 4, 4 and
                                // 2 with the second reporting 0 give 4 + 0 + 2 = 6.
                                Balance = Parts.Sum(p => p.Order?.Balance ?? p.Quantity);

                                if (order.State == OrderState.Killed)
                                {
                                    // A killed part cancels every active exchange order belonging
                                    // to this ladder, then kills the ladder itself.
                                    foreach (IOrder activeOrder in Connector.getActiveOrders(ClientCode, Account, ClassCode, SecCode).Where(o => o.TransID != 0 && Parts.Any(p => p.TransID == o.TransID)).ToArray())
                                    {
                                        Connector.KillOrder(Account, ClassCode, SecCode, activeOrder.OrderNum, TransOwner.Connector, "снятие лестницы заявок");
                                    }

                                    KillReason = $"была снята связанная заявка {order.OrderNum}";
                                    State = OrderState.Killed;
                                }

                                if (order.State == OrderState.Complete)
                                {
                                    matchingPart.CompleteTime = Connector.ServerDateTime;

                                    // Completion requires every part to be IsComplete.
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

        /// <summary>
        /// Acts only when no sent part is unfinished; otherwise the tick passes with no checks.
        /// </summary>
        private void Main()
        {
            AlgoOrderPart[] checkParts = Parts.Where(p => (p.TransID != 0) && !p.IsComplete).ToArray();

            if (checkParts.Length == 0)
            {
                // A zero bid or offer kills the ladder, as in the live variant.
                decimal bid = Connector.getParam<decimal>(ClassCode, SecCode, SecurityParams.Bid);

                decimal ask = Connector.getParam<decimal>(ClassCode, SecCode, SecurityParams.Offer);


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
                    // Parts are released in list order.
                    AlgoOrderPart notSendPart = Parts.FirstOrDefault(p => (p.TransID == 0));

                    if (notSendPart != null)
                    {
                        if ((Direction == LadderDirection.Sequentially))
                        {
                            // A buy part is sent when ask is at or above its Level, a sell part
                            // when bid is at or below it.
                            if (((Operation == Operation.Buy) && (ask >= notSendPart.Level)) || ((Operation == Operation.Sell) && (bid <= notSendPart.Level)))
                            {
                                notSendPart.TransID = Connector.SendOrder(Account, ClientCode, ClassCode, SecCode, Operation, notSendPart.Price, notSendPart.Quantity, TransOwner.Connector, string.Empty);
                                notSendPart.SendTime = Connector.ServerDateTime;

                                // OnOrder is called again from here, so the stored report is
                                // processed in the same tick as the send that produced its
                                // TransID.
                                if (DeferredOrder != null)
                                {
                                    if (DeferredOrder.TransID == notSendPart.TransID)
                                    {
                                        OnOrder(DeferredOrder);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (InstantlyCreateOrders)
                            {
                                // Sends all unsent parts in one tick, replaying the stored report after
                                // each send in case it belongs to that part.
                                foreach (AlgoOrderPart part in Parts.Where(p => p.TransID == 0).ToArray())
                                {
                                    part.TransID = Connector.SendOrder(Account, ClientCode, ClassCode, SecCode, Operation, part.Price, part.Quantity, TransOwner.Connector, string.Empty);
                                    part.SendTime = Connector.ServerDateTime;

                                    if (DeferredOrder != null)
                                    {
                                        if (DeferredOrder.TransID == part.TransID)
                                        {
                                            OnOrder(DeferredOrder);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A buy part is sent when bid is at or below its Level, a sell
                                // part when ask is at or above it.
                                if (((Operation == Operation.Buy) && (bid <= notSendPart.Level)) || ((Operation == Operation.Sell) && (ask >= notSendPart.Level)))
                                {
                                    notSendPart.TransID = Connector.SendOrder(Account, ClientCode, ClassCode, SecCode, Operation, notSendPart.Price, notSendPart.Quantity, TransOwner.Connector, string.Empty);
                                    notSendPart.SendTime = Connector.ServerDateTime;

                                    // Replays the stored report if it belongs to the part just
                                    // sent.
                                    if (DeferredOrder != null)
                                    {
                                        if (DeferredOrder.TransID == notSendPart.TransID)
                                        {
                                            OnOrder(DeferredOrder);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public AlgoOrderPart[] GetParts()
        {
            // Returns copies of the parts.
            return Parts.Select(p => (AlgoOrderPart)p.Clone()).ToArray();
        }

        public void KillOrder(TransOwner Owner, string Reason)
        {
            // Only an Active ladder is killed; owner and reason are set before State so the raised
            // snapshot includes them.
            if (State == OrderState.Active)
            {
                KillOwner = Owner;
                KillReason = Reason;
                State = OrderState.Killed;

                foreach (IOrder activeOrder in Connector.getActiveOrders(ClientCode, Account, ClassCode, SecCode).Where(o => o.TransID != 0 && Parts.Any(p => p.TransID == o.TransID)).ToArray())
                {
                    Connector.KillOrder(Account, ClassCode, SecCode, activeOrder.OrderNum, TransOwner.Connector, "снятие лестницы заявок");
                }
            }
        }

        public object Clone()
        {
            // The copy shares Connector and DeferredOrder with the original; only Parts is copied
            // part by part.
            LadderTestOrder order = (LadderTestOrder)MemberwiseClone();
            order.Parts = Parts.Select(p => (AlgoOrderPart)p.Clone()).ToList();
            return order;
        }

        public override string ToString()
        {
            // Total quantity over filled quantity, as in LadderOrder.
            return $"Л {Operation} {Price} ({Quantity}/{Quantity - Balance})";
        }
    }
}
