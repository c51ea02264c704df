/*
 * Carries one log message raised by a module: its event type, its text and its log icon, all set
 * once in the constructor and read-only afterwards.
 */
using IxriLia.Components.Log;
using System;

namespace IxriLia.Modules
{
    public class ModuleLogMessageEventArgs : EventArgs
    {
        public EventType MType { get; }

        public string Message { get; }

        public LogIcon Icon { get; }

        public ModuleLogMessageEventArgs(EventType mtype, string message, LogIcon icon)
        {
            MType = mtype;
            Message = message;
            Icon = icon;
        }
    }
}
