/*
 * Carries one stored log record to subscribers of LogHelper.OnLogEvent.
 */
using System;

namespace IxriLia.Components.Log
{
    public class LogEventArgs : EventArgs
    {
        public LogRow Message { get; }

        public LogEventArgs(LogRow Message)
        {
            this.Message = Message;
        }
    }
}
