/*
 * Builds outgoing command requests that serialize to JSON as id, cmd and args, while timeout and
 * priority are ignored by the serializer. Each instance takes its id from one static counter
 * shared by all requests.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading;

namespace QuikLuaConnector
{
    internal class RequestMessage : IRequestMessage
    {
        private static int lastId = 1;

        private static int _Id
        {
            get
            {
                // The counter resets to 1 before it can overflow, so the next id handed out is 2
                // again.
                if (lastId == int.MaxValue)
                {
                    Interlocked.Exchange(ref lastId, 1);
                }

                // Increment returns the new value, so the first id ever issued is 2, not 1.
                return Interlocked.Increment(ref lastId);
            }
        }

        [JsonProperty(PropertyName = "id", Required = Required.Always)]
        public int Id { get; }

        [JsonIgnore]
        public int TimeOut { get; set; }

        [JsonIgnore]
        public float Priority { get; set; }

        [JsonProperty(PropertyName = "cmd", Required = Required.Always)]
        public string Command { get; set; }

        [JsonProperty(PropertyName = "args")]
        public Dictionary<string, string> Args { get; set; }

        /// <summary>
        /// Id is set only here; timeout defaults to 3000 and priority to 4.
        /// </summary>
        public RequestMessage(string command, Dictionary<string, string> args, int timeout = 3000, float priority = 4f)
        {
            Command = command;
            Args = args;
            Id = _Id;
            TimeOut = timeout;
            Priority = priority;
        }
    }
}
