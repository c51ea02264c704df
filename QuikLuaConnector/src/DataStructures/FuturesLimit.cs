/*
 * Json.NET reads one futures_client_limits row into this record. Optional keys leave 0 or null
 * when absent, and protected setters keep the record read-only to other code.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Лимит по срочному рынку (таблица futures_client_limits, getFuturesLimit).
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class FuturesLimit
    {
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("trdaccid")] public string TrdAccountId { get; protected set; }
        /// <summary>
        /// LimitType stays the raw int. Together with FirmId, it forms the key pair that
        /// FuturesLimitDelete requires.
        /// </summary>
        [JsonProperty("limit_type")] public int LimitType { get; protected set; }
        [JsonProperty("liquidity_coef")] public decimal LiquidityCoef { get; protected set; }
        [JsonProperty("cbp_prev_limit")] public decimal CbpPrevLimit { get; protected set; }
        [JsonProperty("cbplimit")] public decimal CbpLimit { get; protected set; }
        /// <summary>
        /// Property names here keep their own spelling (Cbplused, Accruedint, TSComission); the
        /// JSON names in the attributes, not these, must match the terminal.
        /// </summary>
        [JsonProperty("cbplused")] public decimal Cbplused { get; protected set; }
        [JsonProperty("cbplplanned")] public decimal CbplPlanned { get; protected set; }
        [JsonProperty("varmargin")] public decimal VarMargin { get; protected set; }
        [JsonProperty("accruedint")] public decimal Accruedint { get; protected set; }
        [JsonProperty("cbplused_for_orders")] public decimal CbplusedForOrders { get; protected set; }
        [JsonProperty("cbplused_for_positions")] public decimal CbplusedForPositions { get; protected set; }
        [JsonProperty("options_premium")] public decimal OptionsPremium { get; protected set; }
        [JsonProperty("ts_comission")] public decimal TSComission { get; protected set; }
        [JsonProperty("kgo")] public decimal Kgo { get; protected set; }
        /// <summary>
        /// CurrCode is the only string besides the two ids; every other amount here is decimal.
        /// </summary>
        [JsonProperty("currcode")] public string CurrCode { get; protected set; }
        [JsonProperty("real_varmargin")] public decimal RealVarMargin { get; protected set; }
    }
#pragma warning restore CS0649
}
