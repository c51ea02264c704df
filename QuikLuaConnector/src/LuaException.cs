using System;

namespace QuikLuaConnector
{
    /// <summary>
    /// Исключения, возникающие во время выполнения lua-скрипта
    /// </summary>
    public class LuaException: Exception
    {
        /// <summary>
        /// Raised by RunScript when the terminal reports a script error; the message is the
        /// terminal's error text.
        /// </summary>
        public LuaException(string message): base(message)
        {

        }
    }
}
