/*
 * Holds one entry of the params map: an integer type and two strings, all required to be present
 * and non-null.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    [JsonObject(ItemRequired = Required.Always)]
    public class ParamValue
    {
        [JsonProperty("param_type")] public int param_type { get; protected set; }
        [JsonProperty("param_value")] public string param_value { get; protected set; }
        [JsonProperty("param_image")] public string param_image { get; protected set; }
    }
#pragma warning restore CS0649
}
