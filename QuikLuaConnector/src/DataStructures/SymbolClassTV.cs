using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// A class searched by SearchSymbolsTVJson and the TradingView symbol type given to its
    /// securities. Its JSON is put unescaped inside a single-quoted Lua string, so the values must
    /// not contain ' or \.
    /// </summary>
    public class SymbolClassTV
    {
        [JsonProperty("class_code")] public string ClassCode { get; set; }
        [JsonProperty("type")] public string Type { get; set; }
    }
}
