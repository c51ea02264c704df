using Newtonsoft.Json;
using System;

namespace QuikLuaConnector
{
    /// <summary>
    /// Reply of the getDSInfo script: the source size, the number of candles in the range and the
    /// times of the first and last of them.
    /// </summary>
    internal class getDSInfoResponse
    {
        [JsonProperty("size")] public long Size { get; set; }
        [JsonProperty("count")] public long Count { get; set; }
        [JsonProperty("error")] public string Error { get; set; }
        [JsonProperty("first"), JsonConverter(typeof(QuikDateTimeConverter))] public DateTime First { get; set; }
        [JsonProperty("last"), JsonConverter(typeof(QuikDateTimeConverter))] public DateTime Last { get; set; }
    }
}
