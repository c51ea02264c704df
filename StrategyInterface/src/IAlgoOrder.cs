/*
 * Read-only view of an algorithmic order: its number, direction, state, owner and time.
 */
using System;

namespace StrategyInterface
{
    public interface IAlgoOrder
    {
        long OrderNum { get; }
        Operation Operation { get; }
        OrderState State { get; }
        TransOwner Owner { get; }
        DateTime Datetime { get; }
    }
}
