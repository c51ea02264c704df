namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Payload of the OnNegDeal event. The service dispatches no such callback, so it has no fields.
    /// </summary>
    public class NegDeal
    {
    }
}
