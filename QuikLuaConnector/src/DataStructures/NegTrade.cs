namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Payload of the OnNegTrade event. The service dispatches no such callback, so it has no fields.
    /// </summary>
    public class NegTrade
    {
    }
}
