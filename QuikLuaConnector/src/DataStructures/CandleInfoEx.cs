using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Свеча источника данных (OnDataSource): the candle plus the source it belongs to, as given to
    /// SubscribeOnDataSource. Param is null when the source has no parameter.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class CandleInfoEx : CandleInfo
    {
        [JsonProperty("class_code")] public string ClassCode { get; protected set; }
        [JsonProperty("sec_code")] public string SecCode { get; protected set; }
        [JsonProperty("interval")] public CandleInterval Interval { get; protected set; }
        [JsonProperty("param")] public string Param { get; protected set; }
    }
#pragma warning restore CS0649
}
