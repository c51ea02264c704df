/*
 * Passes the strategy's log and error calls on to the owning Module. LastError keeps the text of
 * the latest error: it starts empty, Error and ErrorException set it, and ResetError clears it.
 */
using IxriLia.Modules;
using System;
using IxriLia.Components.Log;
using StrategyInterface;

namespace IxriLia.Strategy
{
    /// <summary>
    /// Класс реализует интерфейс обрабатывающий запросы на логирование от стратегии
    /// </summary>
    public class Logger : ILogger
    {
        private Module Module;

        public Logger(Module Module)
        {
            this.Module = Module;
            LastError = String.Empty;
        }

        #region ILogger Members

        public string LastError { get; set; }
        public void WriteToLog(String msg)
        {
            Module.Message(msg, LogIcon.None);
        }
        public void WriteToLog(String msg, String context, Int32 interval)
        {
            Module.Message(EventType.Strategy, msg, LogIcon.None, context, interval);
        }
        public void Error(String error)
        {
            Module.ErrorMessage(error);
            LastError = error;
        }
        public void ErrorException(Exception e, String msg)
        {
            Module.ErrorException(e, msg);
            // LastError takes the caller's message here, not the exception's own text.
            LastError = msg;
        }
        public void ResetError()
        {
            Module.ResetError();
            LastError = String.Empty;
        }

        #endregion
    }
}
