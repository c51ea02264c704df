/*
 * Carries the seven decimal amounts of a money limit, which Json.NET fills through the protected
 * setters that JsonProperty lets it reach.
 */
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Every amount key must be present and non-null, so an absent key raises an exception rather
    /// than silently leaving zero.
    /// </summary>
    [JsonObject(ItemRequired = Required.Always)]
    public class MoneyLimitSimple
    {
        [JsonProperty("money_open_limit")] public decimal OpenLimit { get; protected set; }
        [JsonProperty("money_limit_locked_nonmarginal_value")] public decimal LockedNonmarginalValue { get; protected set; }
        [JsonProperty("money_limit_locked")] public decimal Locked { get; protected set; }
        [JsonProperty("money_open_balance")] public decimal OpenBalance { get; protected set; }
        [JsonProperty("money_current_limit")] public decimal CurrentLimit { get; protected set; }
        [JsonProperty("money_current_balance")] public decimal CurrentBalance { get; protected set; }
        [JsonProperty("money_limit_available")] public decimal LimitAvailable { get; protected set; }
    }
#pragma warning restore CS0649
}
