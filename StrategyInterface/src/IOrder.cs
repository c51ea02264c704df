/*
 * Read-only view of an order: order number, transaction id, direction, account, client and
 * instrument codes, price, quantity and integer Balance, state and time.
 */
using System;

namespace StrategyInterface
{
    public interface IOrder
    {
        long OrderNum { get; }
        long TransID { get; }
        Operation Operation { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        decimal Price { get; }
        int Quantity { get; }
        int Balance { get; }
        OrderState State { get; }
        DateTime Datetime { get; }
    }
}
