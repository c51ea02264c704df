/*
 * Event payload that holds a state from before and after a change, for any state type T.
 */
using System;

namespace SocketSlim
{
    public class StateChangedEventArgs<T> : EventArgs
    {
        public T OldState { get; }
        public T NewState { get; }

        public StateChangedEventArgs(T oldState, T newState)
        {
            OldState = oldState;
            NewState = newState;
        }
    }
}
