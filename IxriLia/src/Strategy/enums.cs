/*
 * Signal kinds for opening or closing long and short positions, plus level layouts.
 */
namespace IxriLia.Strategy
{
    public enum SignalType : byte
    {
        OpenLong,
        CloseLong,
        OpenShort,
        CloseShort,
        No
    }

    public enum LevelType : int
    {
        Single = 0,
        Grid = 1
    }
}
