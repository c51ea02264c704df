namespace IxriLia.Components.Log
{
    /// <summary>
    /// Source of a log record. The log filters keep one switch per value and compare them as int.
    /// </summary>
    public enum EventType
    {
        System,
        Connector,
        QUIK,
        Emulator,
        Strategy,
        StopLoss,
        RiskManagement,
        AlgoOrder,
        Module
    }
}
