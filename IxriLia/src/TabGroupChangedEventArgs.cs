/*
 * Carries an item's previous and new tab ID when its TabGroupID setter receives a different value.
 */
using System;

namespace IxriLia
{
    public class TabGroupChangedEventArgs : EventArgs
    {
        public uint OldValue { get; }
        public uint NewValue { get; }

        public TabGroupChangedEventArgs(uint OldValue, uint NewValue)
        {
            this.OldValue = OldValue;
            this.NewValue = NewValue;
        }
    }
}
