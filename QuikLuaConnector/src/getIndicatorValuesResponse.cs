using Newtonsoft.Json;
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Reply of the indicator script: either an error code or the values.
    /// </summary>
    internal class getIndicatorValuesResponse
    {
        [JsonProperty("error")] public string Error { get; set; }
        [JsonProperty("data")] public IndicatorValue[] Values { get; set; }
    }
}
