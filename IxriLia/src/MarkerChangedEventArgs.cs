/*
 * Carries the old and new marker colour of a change as event data; both values are fixed when the
 * object is created.
 */
using System;

namespace IxriLia
{
    public class MarkerChangedEventArgs : EventArgs
    {
        public MarkerColor OldValue { get; }
        public MarkerColor NewValue { get; }

        public MarkerChangedEventArgs(MarkerColor OldValue, MarkerColor NewValue)
        {
            this.OldValue = OldValue;
            this.NewValue = NewValue;
        }
    }
}
