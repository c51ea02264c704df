/*
 * Json.NET reads one futures_client_holding row into this record, binding each key to a property.
 * Keys are optional, so a key the terminal omits leaves its property at 0 or null. Setters are
 * protected, so only the deserializer or a subclass assigns values.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Позиция по клиентскому счету на срочном рынке (таблица futures_client_holding, getFuturesHolding).
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class FuturesClientHolding
    {
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("trdaccid")] public string TrdAccountId { get; protected set; }
        [JsonProperty("sec_code")] public string SecCode { get; protected set; }
        /// <summary>
        /// The key is type but the property is TypeLimit. The JsonProperty name, not the property
        /// name, must match the terminal's key, so a rename keeps working only while type is kept.
        /// </summary>
        [JsonProperty("type")] public int TypeLimit { get; protected set; }
        /// <summary>
        /// The position fields from startbuy to opensells are whole contract counts held as int;
        /// the amounts from cbplused on are decimal.
        /// </summary>
        [JsonProperty("startbuy")] public int StartBuy { get; protected set; }
        [JsonProperty("startsell")] public int StartSell { get; protected set; }
        [JsonProperty("startnet")] public int StartNet { get; protected set; }
        [JsonProperty("todaybuy")] public int TodayBuy { get; protected set; }
        [JsonProperty("todaysell")] public int TodaySell { get; protected set; }
        [JsonProperty("totalnet")] public int TotalNet { get; protected set; }
        [JsonProperty("openbuys")] public int OpenBuyS { get; protected set; }
        [JsonProperty("opensells")] public int OpenSellS { get; protected set; }
        [JsonProperty("cbplused")] public decimal CbplUsed { get; protected set; }
        [JsonProperty("cbplplanned")] public decimal CbplPlanned { get; protected set; }
        [JsonProperty("varmargin")] public decimal VarMargin { get; protected set; }
        [JsonProperty("avrposnprice")] public decimal AvrPosnPrice { get; protected set; }
        [JsonProperty("positionvalue")] public decimal PositionValue { get; protected set; }
        [JsonProperty("real_varmargin")] public decimal RealVarMargin { get; protected set; }
        [JsonProperty("total_varmargin")] public decimal TotalVarMargin { get; protected set; }
        /// <summary>
        /// SessionStatus is the raw int the terminal sends; no enum is applied.
        /// </summary>
        [JsonProperty("session_status")] public int SessionStatus { get; protected set; }
    }
#pragma warning restore CS0649
}
