/*
 * Read-only instrument settings that the program assigns to IStrategy.Settings.
 */
namespace StrategyInterface
{
    /// <summary>
    /// Settings of an instrument as a strategy sees them.
    /// </summary>
    public interface ISettings
    {
        int id { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        ExchangeType Exchange { get; }
        decimal TakeOffset { get; }
        decimal TakeSpread { get; }
        decimal StopSpread { get; }
        /// <summary>
        /// TakeOffset, TakeSpread and StopSpread are decimals, and each is paired with a uint units
        /// field of the same prefix.
        /// </summary>
        uint TakeOffsetUnits { get; }
        uint TakeSpreadUnits { get; }
        uint StopSpreadUnits { get; }
        uint StopExpire { get; }
        uint StopExpireDays { get; }
    }
}
