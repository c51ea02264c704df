/*
 * Internal shape of an incoming callback: the event that fired plus its JSON object payload.
 */
using Newtonsoft.Json.Linq;

namespace QuikLuaConnector
{
    internal interface ICallbackMessage
    {
        EventNames EventName { get; set; }
        JObject Data { get; set; }
    }
}
