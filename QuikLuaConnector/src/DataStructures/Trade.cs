/*
 * Json.NET builds this own-trade record from a JSON object, mapping its snake_case keys onto
 * properties that only the class can set. ItemRequired = Always makes each mapped key mandatory
 * and non-null, so a record that lacks one fails to deserialize; ts_comission is the only key
 * opted out. Buy or sell direction is not read from JSON. Instead, assigning Flags runs
 * ParseFlags, which derives Operation from the IsSell bit.
 */
using Newtonsoft.Json;
using System;
using StrategyInterface;

namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Required.Always covers every JsonProperty member below unless that member overrides it. A
    /// missing or null key for any of them throws during deserialization.
    /// </summary>
    [JsonObject(ItemRequired = Required.Always)]
    public class Trade : ITrade
    {
        #region Properties
        /// <summary>
        /// Each PropertyName must equal the incoming key exactly. The C# property name can change
        /// freely, but editing the key string stops that field from being read.
        /// </summary>
        [JsonProperty(PropertyName = "trade_num")]
        public long TradeNum { get; protected set; }
        [JsonProperty(PropertyName = "order_num")]
        public long OrderNum { get; protected set; }
        [JsonProperty(PropertyName = "brokerref")]
        public string Comment { get; protected set; }
        [JsonProperty(PropertyName = "userid")]
        public string UserId { get; protected set; }
        [JsonProperty(PropertyName = "firmid")]
        public string FirmId { get; protected set; }
        [JsonProperty(PropertyName = "account")]
        public string Account { get; protected set; }
        [JsonProperty(PropertyName = "price")]
        public decimal Price { get; protected set; }
        [JsonProperty(PropertyName = "qty")]
        public int Quantity { get; protected set; }
        [JsonProperty(PropertyName = "value")]
        public decimal Value { get; protected set; }
        [JsonProperty(PropertyName = "accruedint")]
        public decimal AccruedInterest { get; protected set; }
        [JsonProperty(PropertyName = "yield")]
        public decimal Yield { get; protected set; }
        [JsonProperty(PropertyName = "settlecode")]
        public string SettleCode { get; protected set; }
        [JsonProperty(PropertyName = "cpfirmid")]
        public string CpFirmId { get; protected set; }
        [JsonProperty(PropertyName = "price2")]
        public decimal Price2 { get; protected set; }
        [JsonProperty(PropertyName = "reporate")]
        public decimal RepoRate { get; protected set; }
        [JsonProperty(PropertyName = "client_code")]
        public string ClientCode { get; protected set; }
        [JsonProperty(PropertyName = "accrued2")]
        public decimal Accrued2 { get; protected set; }
        [JsonProperty(PropertyName = "repovalue")]
        public decimal RepoValue { get; protected set; }
        [JsonProperty(PropertyName = "repo2value")]
        public decimal Repo2Value { get; protected set; }
        [JsonProperty(PropertyName = "start_discount")]
        public decimal StartDiscount { get; protected set; }
        [JsonProperty(PropertyName = "lower_discount")]
        public decimal LowerDiscount { get; protected set; }
        [JsonProperty(PropertyName = "upper_discount")]
        public decimal UpperDiscount { get; protected set; }
        [JsonProperty(PropertyName = "block_securities")]
        public decimal BlockSecurities { get; protected set; }
        /// <summary>
        /// The key spellings here and in the other commission keys must match the incoming JSON
        /// keys as written.
        /// </summary>
        [JsonProperty(PropertyName = "clearing_comission")]
        public decimal ClearingCommission { get; protected set; }
        [JsonProperty(PropertyName = "exchange_comission")]
        public decimal ExchangeCommission { get; protected set; }
        [JsonProperty(PropertyName = "tech_center_comission")]
        public decimal TechCenterCommission { get; protected set; }
        /// <summary>
        /// Required.Default overrides the class-wide Always, so this key may be absent, in which
        /// case TSCommission keeps its default of 0.
        /// </summary>
        [JsonProperty(PropertyName = "ts_comission", Required = Required.Default)]
        public decimal TSCommission { get; protected set; }
        [JsonProperty(PropertyName = "settle_date")]
        public int SettleDate { get; protected set; }
        [JsonProperty(PropertyName = "settle_currency")]
        public string SettleCurrency { get; protected set; }
        [JsonProperty(PropertyName = "trade_currency")]
        public string TradeCurrency { get; protected set; }
        [JsonProperty(PropertyName = "exchange_code")]
        public string ExchangeCode { get; protected set; }
        [JsonProperty(PropertyName = "station_id")]
        public string StationID { get; protected set; }
        [JsonProperty(PropertyName = "sec_code")]
        public string SecCode { get; protected set; }
        [JsonProperty(PropertyName = "class_code")]
        public string ClassCode { get; protected set; }
        /// <summary>
        /// QuikDateTimeConverter turns the JSON value into a DateTime instead of Json.NET's default
        /// date handling.
        /// </summary>
        [JsonProperty(PropertyName = "datetime"), JsonConverter(typeof(QuikDateTimeConverter))]
        public DateTime DateTime { get; protected set; }
        [JsonProperty(PropertyName = "bank_acc_id")]
        public string BankAccID { get; protected set; }
        [JsonProperty(PropertyName = "broker_comission")]
        public decimal BrokerCommission { get; protected set; }
        [JsonProperty(PropertyName = "linked_trade")]
        public long LinkedTrade { get; protected set; }
        [JsonProperty(PropertyName = "period")]
        public int Period { get; protected set; }
        [JsonProperty(PropertyName = "trans_id")]
        public long TransID { get; protected set; }
        [JsonProperty(PropertyName = "kind")]
        public int Kind { get; protected set; }
        [JsonProperty(PropertyName = "clearing_bank_accid")]
        public string ClearingBankAccId { get; protected set; }
        /// <summary>
        /// This key is still required, so every record must carry a non-null canceled_datetime that
        /// QuikDateTimeConverter can read.
        /// </summary>
        [JsonProperty(PropertyName = "canceled_datetime"), JsonConverter(typeof(QuikDateTimeConverter))]
        public DateTime CanceledDateTime { get; protected set; }
        [JsonProperty(PropertyName = "clearing_firmid")]
        public string ClearingFirmId { get; protected set; }
        [JsonProperty(PropertyName = "system_ref")]
        public string SystemRef { get; protected set; }
        [JsonProperty(PropertyName = "uid")]
        public long Uid { get; protected set; }

        /// <summary>
        /// The backing field lets the Flags setter store the value and then run ParseFlags.
        /// </summary>
        private OrderTradeFlags _flags;

        /// <summary>
        /// JsonIgnore keeps Operation out of JSON reading and writing, so its value comes only from
        /// ParseFlags whenever Flags is set.
        /// </summary>
        [JsonIgnore]
        [JsonProperty(Required = Required.Default)]
        public Operation Operation { get; protected set; }

        /// <summary>
        /// Setting Flags during deserialization also sets Operation. For example, flags 5 (Active
        /// plus IsSell) gives Sell, while flags 1 gives Buy.
        /// </summary>
        [JsonProperty(PropertyName = "flags")]
        public OrderTradeFlags Flags
        {
            get => _flags;
            protected set
            {
                // Store the value first, because ParseFlags reads Flags, which returns _flags.
                _flags = value;
                ParseFlags();
            }
        }

        #endregion //Properties

        #region Helper Members

        /// <summary>
        /// Maps a set IsSell bit (4) to Operation.Sell and anything else to Buy. A flags value of 0
        /// therefore yields Buy.
        /// </summary>
        private void ParseFlags()
        {
            Operation = Flags.HasFlag(OrderTradeFlags.IsSell) ? Operation.Sell : Operation.Buy;
        }

        #endregion //Helper Members
    }
}
