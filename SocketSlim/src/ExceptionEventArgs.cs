/*
 * Carries an exception to event handlers as a standard EventArgs payload.
 */
using System;

namespace SocketSlim.Client
{
    public class ExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; }

        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }
}
