/*
 * Json.NET reads one depo_limits row into this record. Keys are optional, so absent ones stay null
 * or 0; a zero LockedBuy therefore also covers a reply without that key.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Лимит по бумагам (таблица depo_limits, getDepoEx). Balances and limits are in pieces.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class DepoLimit
    {
        [JsonProperty("sec_code")] public string SecCode { get; protected set; }
        [JsonProperty("trdaccid")] public string TrdAccountId { get; protected set; }
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("client_code")] public string ClientCode { get; protected set; }
        /// <summary>
        /// Piece counts (balances, limits and locked quantities) map to int, while the money
        /// amounts below map to decimal, so prices keep their decimal fraction exactly.
        /// </summary>
        [JsonProperty("openbal")] public int OpenBalance { get; protected set; }
        [JsonProperty("openlimit")] public int OpenLimit { get; protected set; }
        [JsonProperty("currentbal")] public int CurrentBalance { get; protected set; }
        [JsonProperty("currentlimit")] public int CurrentLimit { get; protected set; }
        [JsonProperty("locked_sell")] public int LockedSell { get; protected set; }
        [JsonProperty("locked_buy")] public int LockedBuy { get; protected set; }
        [JsonProperty("locked_buy_value")] public decimal LockedBuyValue { get; protected set; }
        [JsonProperty("locked_sell_value")] public decimal LockedSellValue { get; protected set; }
        [JsonProperty("wa_position_price")] public decimal AwgPositionPrice { get; protected set; }
        /// <summary>
        /// LimitKind is kept as the raw int from the terminal; no enum maps it here.
        /// </summary>
        [JsonProperty("limit_kind")] public int LimitKind { get; protected set; }
    }
#pragma warning restore CS0649
}
