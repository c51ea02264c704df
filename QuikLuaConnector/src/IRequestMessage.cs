/*
 * Internal outgoing request: a command with string arguments, plus an id, a timeout and a
 * priority. Id is get-only, so only the implementation sets it.
 */
using System.Collections.Generic;

namespace QuikLuaConnector
{
    internal interface IRequestMessage
    {
        int Id { get; }
        int TimeOut { get; set; }
        float Priority { get; set; }
        string Command { get; set; }
        Dictionary<string, string> Args { get; set; }
    }
}
