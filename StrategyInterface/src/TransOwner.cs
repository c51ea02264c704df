/*
 * Lists who can issue a transaction; Default is value 0, so an owner never set reads Default.
 */
namespace StrategyInterface
{
    /// <summary>
    /// Who issued a transaction.
    /// </summary>
    public enum TransOwner
    {
        Default,
        Strategy,
        User,
        ManualClose,
        ScheduleOpen,
        ScheduleClose,
        StopLoss,
        StopControl,
        RiskManagement,
        Connector
    }
}
