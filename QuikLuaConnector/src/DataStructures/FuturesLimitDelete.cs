using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Both keys must be present and non-null, as in MoneyLimitDelete.
    /// </summary>
    [JsonObject(ItemRequired = Required.Always)]
    public class FuturesLimitDelete
    {
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("limit_type")] public int LimitType { get; protected set; }
    }
#pragma warning restore CS0649
}
