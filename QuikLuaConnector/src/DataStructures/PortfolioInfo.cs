using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Параметры портфеля (getPortfolioInfo). The terminal sends the values as strings, which
    /// DecimalFormatConverter reads.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class PortfolioInfo
    {
        [JsonProperty("profit_loss")] public decimal ProfitLoss { get; protected set; }
        [JsonProperty("rate_change")] public decimal RateChange { get; protected set; }
    }
#pragma warning restore CS0649
}
