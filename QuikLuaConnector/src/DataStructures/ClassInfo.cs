/*
 * Json.NET reads one row of the classes table into this record. Every key is optional, so a
 * missing key leaves null or 0, and a count of 0 cannot be told apart from an absent count.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Параметры площадки (getClassInfo, таблица classes).
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class ClassInfo
    {
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("name")] public string Name { get; protected set; }
        [JsonProperty("code")] public string Code { get; protected set; }
        [JsonProperty("npars")] public int NumParams { get; protected set; }
        [JsonProperty("nsecs")] public int NumSecurities { get; protected set; }
    }
#pragma warning restore CS0649
}
