namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Payload of the OnAccountPosition event. The service dispatches no such callback, so it has no fields.
    /// </summary>
    public class AccountPosition
    {
    }
}
