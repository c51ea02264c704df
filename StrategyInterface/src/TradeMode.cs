namespace StrategyInterface
{
    /// <summary>
    /// Trading mode of an instrument. Real and Emulator are the two values of the mode combo box (index 0 and 1).
    /// </summary>
    public enum TradeMode
    {
        Real = 0,
        Emulator = 1,
        Tester = 2,
        Fake = 3
    }
}
