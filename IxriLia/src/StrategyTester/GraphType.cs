namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Вид графика цены; числовое значение хранится в TesterGraphSettings.GraphTypeValue
    /// (0 - бары, 1 - свечи, 2 - линия).
    /// </summary>
    public enum GraphType
    {
        bars = 0,
        candles = 1,
        line = 2
    }
}
