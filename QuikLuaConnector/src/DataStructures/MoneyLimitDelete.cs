/*
 * Holds the identifying fields of a deleted money limit, read from JSON whose snake_case keys map
 * onto the properties.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Required.Always makes deserialization throw if any key is missing or null.
    /// </summary>
    [JsonObject(ItemRequired = Required.Always)]
    public class MoneyLimitDelete
    {
        [JsonProperty("currcode")] public string CurrencyCode { get; protected set; }
        [JsonProperty("tag")] public string Tag { get; protected set; }
        [JsonProperty("client_code")] public string ClientCode { get; protected set; }
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("limit_kind")] public int LimitKind { get; protected set; }
    }
#pragma warning restore CS0649
}
