namespace StrategyInterface
{
    /// <summary>
    /// Format of a strategy date/time picker (same values as the WinForms DateTimePickerFormat).
    /// </summary>
    public enum DTPickerFormat
    {
        Long = 1,
        Short = 2,
        Time = 4,
        Custom = 8
    }
}
