/*
 * Json.NET reads the flat getDepo reply into this record. Unlike DepoLimit, its keys carry a depo_
 * prefix and every value is decimal, so a fractional number is accepted in any key.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// The getDepo result, the counterpart of MoneyLimitSimple: every key is required.
    /// </summary>
    [JsonObject(ItemRequired = Required.Always)]
    public class DepoLimitSimple
    {
        /// <summary>
        /// Each of these eight keys must be present and non-null, or deserialization throws; a
        /// value of zero is still accepted.
        /// </summary>
        [JsonProperty("depo_limit_locked_buy_value")] public decimal LockedBuyValue { get; protected set; }
        [JsonProperty("depo_current_balance")] public decimal CurrentBalance { get; protected set; }
        [JsonProperty("depo_limit_locked_buy")] public decimal LockedBuy { get; protected set; }
        [JsonProperty("depo_limit_locked")] public decimal Locked { get; protected set; }
        [JsonProperty("depo_limit_available")] public decimal LimitAvailable { get; protected set; }
        [JsonProperty("depo_current_limit")] public decimal CurrentLimit { get; protected set; }
        [JsonProperty("depo_open_balance")] public decimal OpenBalance { get; protected set; }
        [JsonProperty("depo_open_limit")] public decimal OpenLimit { get; protected set; }
    }
#pragma warning restore CS0649
}
