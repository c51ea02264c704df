/*
 * Event data for a signal change, carrying an id, the StrategySignal and an OpenSignal exposed as
 * BlockDeal, all fixed at construction.
 */
using StrategyInterface;
using System;

namespace IxriLia.Modules
{
    public class SignalChangedEventArgs : EventArgs
    {
        public int Id { get; }
        public StrategySignal Signal { get; }
        public OpenSignal BlockDeal { get; }
        public SignalChangedEventArgs(int id, StrategySignal signal, OpenSignal block)
        {
            Id = id;
            Signal = signal;
            BlockDeal = block;
        }
    }
}
