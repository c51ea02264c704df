using Newtonsoft.Json;
using StrategyInterface;
using System;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Строка таблицы заявок. Keys not sent by the terminal keep their defaults.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class Order
    {
        [JsonProperty("order_num")] public long OrderNum { get; protected set; }
        [JsonProperty("trans_id")] public long TransID { get; protected set; }
        [JsonProperty("datetime")][JsonConverter(typeof(QuikDateTimeConverter))] public DateTime Datetime { get; protected set; }
        [JsonProperty("account")] public string Account { get; protected set; }
        [JsonProperty("client_code")] public string ClientCode { get; protected set; }
        [JsonProperty("class_code")] public string ClassCode { get; protected set; }
        [JsonProperty("sec_code")] public string SecCode { get; protected set; }
        [JsonProperty("price")] public decimal Price { get; protected set; }
        [JsonProperty("qty")] public int Quantity { get; protected set; }
        [JsonProperty("balance")] public int Balance { get; protected set; }
        /// <summary>
        /// Номер связанной заявки; 0 when there is none.
        /// </summary>
        [JsonProperty("linkedorder")] public long LinkedOrder { get; protected set; }

        /// <summary>
        /// Operation is derived from Flags in the same way as in Trade (bit 4 means Sell).
        /// </summary>
        [JsonIgnore] public Operation Operation { get; protected set; }

        private OrderTradeFlags _flags;

        /// <summary>
        /// Active (1), Canceled (2) and IsLimit (8) bits give the order state and type.
        /// </summary>
        [JsonProperty("flags")]
        public OrderTradeFlags Flags
        {
            get => _flags;
            protected set
            {
                _flags = value;
                Operation = _flags.HasFlag(OrderTradeFlags.IsSell) ? Operation.Sell : Operation.Buy;
            }
        }
    }
#pragma warning restore CS0649
}
