namespace IxriLia
{
    /// <summary>
    /// State of an instrument row. Disabled is the default (0): a new row does not trade.
    /// </summary>
    public enum SecurityStatus
    {
        Disabled,
        Active,
        Error,
        ConnectionError,
        NoActiveSession,
        StoppedByRiskManagement,
        Opened
    }
}
