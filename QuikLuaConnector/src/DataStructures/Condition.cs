/*
 * Comparison kinds with fixed numeric codes: 4 for less-or-equal and 5 for more-or-equal.
 */
namespace QuikLuaConnector.DataStructures
{
    public enum Condition
    {
        LessOrEqual = 4,
        MoreOrEqual = 5
    }
}
