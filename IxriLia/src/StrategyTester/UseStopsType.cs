namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Режим стоп-заявок; значения совпадают с Settings_item.UseStops
    /// (0 - без стопов, 3 - только тейк-профит, 2, 5, 7 - скользящие).
    /// </summary>
    public enum UseStopsType : uint
    {
        Stop = 1,
        StopProtection = 2,
        TakeProfit = 3,
        StopTrailIndicator = 4,
        TakeStopTrail = 5,
        TakeStopProtect = 6,
        TakeStopTrailProtect = 7
    }
}
