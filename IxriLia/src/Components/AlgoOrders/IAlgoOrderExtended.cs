using System;
using StrategyInterface;

namespace IxriLia.Components.AlgoOrders
{
    /// <summary>
    /// Алгоритмическая заявка (айсберг или лесенка) вместе с методами, которыми её ведут
    /// AlgoOrdersHelper и AlgoOrdersTestEmulator.
    /// </summary>
    public interface IAlgoOrderExtended : IAlgoOrder, ICloneable
    {
        event EventHandler<AlgoOrderChangedEventArgs> OrderChanged;

        AlgoOrderType OrderType { get; }
        decimal Price { get; }
        int Quantity { get; }
        string KillReason { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }

        void KillOrder(TransOwner Owner, string Reason);
        void OnOrder(IOrder order);
        void OnTimer();
    }
}
