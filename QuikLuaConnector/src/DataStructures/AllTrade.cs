/*
 * Json.NET fills one all_trades row from the terminal's JSON, binding each key to a property.
 * Because items are not required, a missing key leaves its property at its default (0, null or
 * DateTime.MinValue). Setters are protected, so other code can only read the values.
 */
using Newtonsoft.Json;
using System;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Обезличенная сделка (a row of the all_trades table).
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class AllTrade
    {
        [JsonProperty("trade_num")] public long TradeNum { get; protected set; }
        [JsonProperty("flags")] public AllTradeFlags Flags { get; protected set; }
        [JsonProperty("price")] public decimal Price { get; protected set; }
        [JsonProperty("qty")] public int Quantity { get; protected set; }
        [JsonProperty("value")] public decimal Value { get; protected set; }
        [JsonProperty("open_interest")] public decimal OpenInterest { get; protected set; }
        [JsonProperty("class_code")] public string ClassCode { get; protected set; }
        [JsonProperty("sec_code")] public string SecCode { get; protected set; }
        /// <summary>
        /// The attribute fixes the converter for this property, whatever converters the serializer
        /// itself was given.
        /// </summary>
        [JsonProperty("datetime")][JsonConverter(typeof(QuikDateTimeConverter))] public DateTime DateTime { get; protected set; }
    }
#pragma warning restore CS0649
}
