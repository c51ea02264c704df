/*
 * Declares the contract for a component that is started and stopped and moves through four
 * connection states, along with the event argument types it raises. A state change carries both
 * the old and the new state, and failures arrive either as an exception or as a text message.
 */
using System;

namespace Connector
{
    public class ConnectorStateChangedEventArgs : EventArgs
    {
        public ConnectorState NewState { get; }
        public ConnectorState OldState { get; }

        /// <summary>
        /// Takes the old state first, which is the opposite of the property order above.
        /// </summary>
        public ConnectorStateChangedEventArgs(ConnectorState oldState, ConnectorState newState)
        {
            OldState = oldState;
            NewState = newState;
        }   
    }

    public class ExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; }

        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }

    public class ErrorEventArgs : EventArgs
    {
        public string ErrorMessage { get; }

        public ErrorEventArgs(string message)
        {
            ErrorMessage = message;
        }
    }

    public enum ConnectorState
    {
        Disconnected,
        Disconnecting,
        Connecting,
        Connected,
    }

    public interface IConnector
    {
        ConnectorState State { get; }

        event EventHandler<ConnectorStateChangedEventArgs> StateChanged;
        event EventHandler<ExceptionEventArgs> ErrorException;
        event EventHandler<ErrorEventArgs> Error;

        void Start();
        void Stop();
    }
}
