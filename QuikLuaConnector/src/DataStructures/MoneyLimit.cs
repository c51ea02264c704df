/*
 * Json.NET reads one money_limits row into this record. Keys are optional, so an absent key leaves
 * null or 0. Unlike in DepoLimit, the balances and limits here are decimal, since money amounts
 * carry fractions.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Денежный лимит (таблица money_limits, getMoneyEx). Names follow MoneyLimitDelete.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class MoneyLimit
    {
        /// <summary>
        /// These four strings and LimitKind are the only non-decimal properties; everything from
        /// OpenBalance down, except LimitKind, is an amount read as decimal.
        /// </summary>
        [JsonProperty("currcode")] public string CurrencyCode { get; protected set; }
        [JsonProperty("tag")] public string Tag { get; protected set; }
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("client_code")] public string ClientCode { get; protected set; }
        [JsonProperty("openbal")] public decimal OpenBalance { get; protected set; }
        [JsonProperty("openlimit")] public decimal OpenLimit { get; protected set; }
        [JsonProperty("currentbal")] public decimal CurrentBalance { get; protected set; }
        [JsonProperty("currentlimit")] public decimal CurrentLimit { get; protected set; }
        [JsonProperty("locked")] public decimal Locked { get; protected set; }
        [JsonProperty("locked_value_coef")] public decimal LockedValueCoef { get; protected set; }
        [JsonProperty("locked_margin_value")] public decimal LockedMarginValue { get; protected set; }
        [JsonProperty("leverage")] public decimal Leverage { get; protected set; }
        /// <summary>
        /// LimitKind stays the raw int the terminal sends, with no enum mapping, as in DepoLimit.
        /// </summary>
        [JsonProperty("limit_kind")] public int LimitKind { get; protected set; }
        [JsonProperty("wa_position_price")] public decimal WAPositionPrice { get; protected set; }
        [JsonProperty("orders_collateral")] public decimal OrdersCollateral { get; protected set; }
        [JsonProperty("positions_collateral")] public decimal PositionsCollateral { get; protected set; }
    }
#pragma warning restore CS0649
}
