/*
 * Json.NET builds this reply to a sent transaction from a JSON object. ItemRequired = Always makes
 * each mapped key mandatory and non-null, so a reply that lacks any of them fails to deserialize;
 * that includes uid, userid, account and brokerref.
 */
using Newtonsoft.Json;
using System;

namespace QuikLuaConnector.DataStructures
{
    /*
    * Ответ об исполнении транзакции заявки
    */

    [JsonObject(ItemRequired = Required.Always)]
    public class TransactionReply
    {
        #region Properties
        /// <summary>
        /// The result_msg key is exposed as Result.
        /// </summary>
        [JsonProperty(PropertyName = "result_msg")]
        public string Result { get; protected set; }
        [JsonProperty(PropertyName = "status")]
        public int Status { get; protected set; }
        [JsonProperty(PropertyName = "balance")]
        public int Balance { get; protected set; }
        [JsonProperty(PropertyName = "client_code")]
        public string ClientCode { get; protected set; }
        /// <summary>
        /// QuikDateTimeConverter turns the JSON value into a DateTime.
        /// </summary>
        [JsonProperty(PropertyName = "datetime"), JsonConverter(typeof(QuikDateTimeConverter))]
        public DateTime DateTime { get; protected set; }
        [JsonProperty(PropertyName = "error_code")]
        public Int32 ErrorCode { get; protected set; }
        [JsonProperty(PropertyName = "error_source")]
        public Int32 ErrorSource { get; protected set; }
        /// <summary>
        /// Unlike Trade.Flags, this is a plain property, and no buy/sell value is derived from it.
        /// </summary>
        [JsonProperty(PropertyName = "flags")]
        public OrderTradeFlags Flags { get; protected set; }
        [JsonProperty(PropertyName = "order_num")]
        public Int64 OrderNum { get; protected set; }
        [JsonProperty(PropertyName = "price")]
        public decimal Price { get; protected set; }
        /// <summary>
        /// This key is quantity, whereas Trade reads qty for the same idea.
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; protected set; }
        [JsonProperty(PropertyName = "sec_code")]
        public string SecCode { get; protected set; }
        [JsonProperty(PropertyName = "class_code")]
        public string ClassCode { get; protected set; }
        [JsonProperty(PropertyName = "trans_id")]
        public Int64 TransID { get; protected set; }
        [JsonProperty(PropertyName = "uid")]
        public long Uid { get; protected set; }
        [JsonProperty(PropertyName = "userid")]
        public string Userid { get; protected set; }
        [JsonProperty(PropertyName = "account")]
        public string Account { get; protected set; }
        [JsonProperty(PropertyName = "brokerref")]
        public string Brokerref { get; protected set; }
        #endregion //Properties
    }
}
