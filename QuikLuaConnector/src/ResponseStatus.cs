/*
 * Response outcome codes: Error is 0 and Success is 1, so a default-initialized value reads as
 * Error.
 */
namespace QuikLuaConnector
{
    public enum ResponseStatus
    {
        Error = 0,
        Success = 1
    }
}
