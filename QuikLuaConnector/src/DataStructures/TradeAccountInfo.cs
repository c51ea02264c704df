/*
 * Describes one trading account, deserialized by Newtonsoft.Json and exposed through
 * ITradeAccountInfo. The class_codes string passes through a private write-only property that
 * splits it into ClassCodes. The remaining keys map straight onto properties with protected
 * setters.
 */
using Newtonsoft.Json;
using StrategyInterface;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Every mapped field must be present and non-null in the message, otherwise deserialization
    /// throws.
    /// </summary>
    [JsonObject(ItemRequired = Required.Always)]
    public class TradeAccountInfo : ITradeAccountInfo
    {
        /// <summary>
        /// Write-only target for class_codes: the string is split on '|' and empty pieces are
        /// dropped, so "A||B|" gives ["A", "B"] and an empty string gives an empty array.
        /// </summary>
        [JsonProperty("class_codes")]
        private string _ClassCodes { set => ClassCodes = value.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries); }
        /// <summary>
        /// Ignored by the serializer, so the Always rule does not apply here.
        /// </summary>
        [JsonIgnore] [JsonProperty(Required = Required.Default)] public string[] ClassCodes { get; protected set; }
        [JsonProperty("firmid")] public string FirmId { get; protected set; }
        [JsonProperty("trdaccid")] public string TrdAccId { get; protected set; }
        [JsonProperty("description")] public string Description { get; protected set; }
        /// <summary>
        /// Flags and codes such as fullcoveredsell, status and trdacc_type are kept as raw
        /// integers, and no meaning is given to them here.
        /// </summary>
        [JsonProperty("fullcoveredsell")] public int FullCoveredSell { get; protected set; }
        [JsonProperty("main_trdaccid")] public string MainTrdAccId { get; protected set; }
        [JsonProperty("bankid_t0")] public string BankId_T0 { get; protected set; }
        [JsonProperty("bankid_tplus")] public string BankId_TPlus { get; protected set; }
        [JsonProperty("trdacc_type")] public int TrdAccType { get; protected set; }
        [JsonProperty("depunitid")] public string DepunitId { get; protected set; }
        [JsonProperty("status")] public int Status { get; protected set; }
        [JsonProperty("firmuse")] public int FirmUse { get; protected set; }
        [JsonProperty("depaccid")] public string DepAccId { get; protected set; }
        [JsonProperty("bank_acc_id")] public string BankAccId { get; protected set; }
    }
#pragma warning restore CS0649
}
