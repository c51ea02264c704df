/*
 * Json.NET reads one firms row into this record. Keys are optional, so an absent key leaves null
 * or 0, and Status stays a raw int with no enum mapping.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Фирма (таблица firms).
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class FirmInfo
    {
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("firm_name")] public string FirmName { get; protected set; }
        [JsonProperty("status")] public int Status { get; protected set; }
        [JsonProperty("exchange")] public string Exchange { get; protected set; }
    }
#pragma warning restore CS0649
}
