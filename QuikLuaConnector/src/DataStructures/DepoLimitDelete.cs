/*
 * Json.NET reads the identifying keys of a deleted depo limit. Under Required.Always, a reply
 * lacking any of them fails with a JsonSerializationException instead of yielding a record with
 * null or zero keys.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// All five keys must be present and non-null, as in MoneyLimitDelete.
    /// </summary>
    [JsonObject(ItemRequired = Required.Always)]
    public class DepoLimitDelete
    {
        [JsonProperty("sec_code")] public string SecCode { get; protected set; }
        [JsonProperty("trdaccid")] public string TrdAccountId { get; protected set; }
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("client_code")] public string ClientCode { get; protected set; }
        [JsonProperty("limit_kind")] public int LimitKind { get; protected set; }
    }
#pragma warning restore CS0649
}
