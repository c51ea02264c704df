namespace IxriLia.Components.Log
{
    /// <summary>
    /// Trading mode of the instrument a record belongs to: None for general records, Real for live
    /// trading, Imitation for the emulator and the tester.
    /// </summary>
    public enum LogTradeMode
    {
        None,
        Real,
        Imitation
    }
}
