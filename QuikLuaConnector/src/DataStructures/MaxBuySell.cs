using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Результат CalcBuySell: the quantity available to buy or sell and the commission for it.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class MaxBuySell
    {
        [JsonProperty("qty")] public int Quantity { get; protected set; }
        [JsonProperty("comiss")] public decimal Commission { get; protected set; }
    }
#pragma warning restore CS0649
}
