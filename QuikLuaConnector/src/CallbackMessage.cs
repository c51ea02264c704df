/*
 * Holds one callback message parsed from JSON: an event name read from "func" and its raw object
 * payload from "data".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuikLuaConnector
{
    internal class CallbackMessage : ICallbackMessage
    {
        [JsonProperty(PropertyName = "func")]
        public EventNames EventName { get; set; }
        
        [JsonProperty(PropertyName = "data")]
        public JObject Data { get; set; }
    }
}
