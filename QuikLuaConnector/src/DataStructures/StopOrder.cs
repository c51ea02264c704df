using Newtonsoft.Json;
using StrategyInterface;
using System;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Строка таблицы стоп-заявок. Keys not sent by the terminal keep their defaults.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class StopOrder
    {
        [JsonProperty("order_num")] public long OrderNum { get; protected set; }
        [JsonProperty("trans_id")] public long TransId { get; protected set; }
        [JsonProperty("order_date_time")][JsonConverter(typeof(QuikDateTimeConverter))] public DateTime OrderDateTime { get; protected set; }
        /// <summary>
        /// Дата окончания срока действия, an integer YYYYMMDD like the dates of SecurityInfo.
        /// </summary>
        [JsonProperty("expiry")][JsonConverter(typeof(QuikIntDateConverter))] public DateTime Expiry { get; protected set; }
        [JsonProperty("account")] public string Account { get; protected set; }
        [JsonProperty("client_code")] public string ClientCode { get; protected set; }
        [JsonProperty("class_code")] public string ClassCode { get; protected set; }
        [JsonProperty("sec_code")] public string SecCode { get; protected set; }
        /// <summary>
        /// Цена лимитной заявки, which is placed when the stop condition is met.
        /// </summary>
        [JsonProperty("price")] public decimal Price { get; protected set; }
        [JsonProperty("condition")] public Condition Condition { get; protected set; }
        [JsonProperty("condition_price")] public decimal ConditionPrice { get; protected set; }
        /// <summary>
        /// Цена стоп-лимита of a take-profit and stop-limit order.
        /// </summary>
        [JsonProperty("condition_price2")] public decimal ConditionPrice2 { get; protected set; }
        [JsonProperty("qty")] public int Quantity { get; protected set; }
        [JsonProperty("balance")] public int Balance { get; protected set; }
        [JsonProperty("linkedorder")] public long LinkedOrder { get; protected set; }
        [JsonProperty("co_order_num")] public long CoOrderNum { get; protected set; }
        [JsonProperty("co_order_price")] public decimal CoOrderPrice { get; protected set; }
        /// <summary>
        /// Вид стоп-заявки as the terminal numbers it (1 стоп-лимит, 6 тейк-профит, 9 тейк-профит и стоп-лимит ...).
        /// </summary>
        [JsonProperty("stop_order_type")] public int StopOrderType { get; protected set; }
        [JsonProperty("offset")] public decimal Offset { get; protected set; }
        [JsonProperty("spread")] public decimal Spread { get; protected set; }
        /// <summary>
        /// Набор битовых флагов стоп-заявки (offset and spread in percent, expiry today ...).
        /// </summary>
        [JsonProperty("stopflags")] public int StopFlags { get; protected set; }

        /// <summary>
        /// Operation is derived from Flags in the same way as in Trade (bit 4 means Sell).
        /// </summary>
        [JsonIgnore] public Operation Operation { get; protected set; }

        private OrderTradeFlags _flags;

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
