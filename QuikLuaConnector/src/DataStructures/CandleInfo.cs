using Newtonsoft.Json;
using System;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Свеча. It is also read with the default serializer (ChartFunctions), so the date converter
    /// is set here by attribute.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class CandleInfo
    {
        [JsonProperty("datetime")][JsonConverter(typeof(QuikDateTimeConverter))] public DateTime DateTime { get; protected set; }
        [JsonProperty("open")] public decimal Open { get; protected set; }
        [JsonProperty("high")] public decimal High { get; protected set; }
        [JsonProperty("low")] public decimal Low { get; protected set; }
        [JsonProperty("close")] public decimal Close { get; protected set; }
        [JsonProperty("volume")] public decimal Volume { get; protected set; }
    }
#pragma warning restore CS0649
}
