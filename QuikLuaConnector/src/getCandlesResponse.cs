using Newtonsoft.Json;
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Reply of the candle scripts: either an error code or the candles.
    /// </summary>
    internal class getCandlesResponse
    {
        [JsonProperty("error")] public string Error { get; set; }
        [JsonProperty("data")] public CandleInfo[] Candles { get; set; }
    }
}
