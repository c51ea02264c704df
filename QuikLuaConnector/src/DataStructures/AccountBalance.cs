namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Payload of the OnAccountBalance event. The service dispatches no such callback, so it has no fields.
    /// </summary>
    public class AccountBalance
    {
    }
}
