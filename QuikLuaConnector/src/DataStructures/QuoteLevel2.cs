/*
 * Holds an order book snapshot for one security as bid and offer arrays of price-quantity levels
 * exposed through IPriceQuantity. Outer keys are optional, and a post-deserialization hook turns
 * missing sides into empty arrays.
 */
using Newtonsoft.Json;
using StrategyInterface;
using System.Runtime.Serialization;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    [JsonObject(ItemRequired = Required.Default)]
    public class QuoteLevel2
    {
        [JsonProperty("class_code")] public string ClassCode { get; protected internal set; }
        /// <summary>
        /// Protected internal setters also let code in this assembly set the codes.
        /// </summary>
        [JsonProperty("sec_code")] public string SecCode { get; protected internal set; }
        [JsonProperty("bid")] public PriceQuantity[] Bid { get; protected set; }
        [JsonProperty("offer")] public PriceQuantity[] Offer { get; protected set; }

        /// <summary>
        /// Runs after Json.NET fills the object, so a message with only bid gets an Offer of length
        /// zero instead of null.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Bid = Bid ?? new PriceQuantity[0];
            Offer = Offer ?? new PriceQuantity[0];
        }

        /// <summary>
        /// Each level must carry both price and quantity, unlike the outer object.
        /// </summary>
        [JsonObject(ItemRequired = Required.Always)]
        public class PriceQuantity : IPriceQuantity
        {
            [JsonProperty("price")] public decimal Price { get; protected set; }
            [JsonProperty("quantity")] public int Quantity { get; protected set; }
        }
    }
#pragma warning restore CS0649
}
