/*
 * Holds one parsed response: the id of the request it answers, a status, error text and a data
 * payload.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuikLuaConnector
{
    internal class ResponseMessage : IResponseMessage
    {
        /// <summary>
        /// Required.Default lets id, status and error be absent, leaving their default values.
        /// </summary>
        [JsonProperty(PropertyName = "id", Required = Required.Default)]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "status", Required = Required.Default)]
        public ResponseStatus Status { get; set; }
        
        [JsonProperty(PropertyName = "error", Required = Required.Default)]
        public string Error { get; set; }
        
        /// <summary>
        /// JContainer accepts either a JSON object or an array.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public JContainer Data { get; set; }
    }
}
