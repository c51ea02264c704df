/*
 * Read-only view of a stop order: its ids and time, direction, type, state, account and instrument
 * codes, prices, quantities, linked-order numbers, offset and spread settings, expiry, and status
 * flags.
 */
using System;

namespace StrategyInterface
{
    public interface IStopOrder
    {
        long OrderNum { get; }
        long TransId { get; }
        DateTime OrderDateTime { get; }
        Operation Operation { get; }
        StopOrderType StopOrderType { get; }
        OrderState State { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        decimal Price { get; }
        decimal StopPrice { get; }
        decimal TakePrice { get; }
        int Quantity { get; }
        int Balance { get; }
        long LinkedOrder { get; }
        long CoOrderNum { get; }
        decimal CoOrderPrice { get; }
        /// <summary>
        /// Offset and Spread each carry a bool that says whether they are given in percent.
        /// </summary>
        decimal Offset { get; }
        bool OffsetIsPercent { get; }
        decimal Spread { get; }
        bool SpreadIsPercent { get; }
        DateTime Expiry { get; }
        bool Rejected { get; }
        bool IsWaitingActivation { get; }
        bool MinMaxCalculation { get; }
        /// <summary>
        /// The two Canceled flags are separate, so each says which of the linked order's outcomes
        /// ended this stop order.
        /// </summary>
        bool CanceledBecauseLinkedOrderIsCanceled { get; }
        bool CanceledBecauseLinkedOrderIsExecuted { get; }
    }
}
