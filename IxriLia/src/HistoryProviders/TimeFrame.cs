namespace HistoryProviders
{
    /// <summary>
    /// Таймфрейм графика; значение - длительность бара в минутах
    /// </summary>
    public enum TimeFrame
    {
        M1 = 1,
        M5 = 5,
        M10 = 10,
        M15 = 15,
        M30 = 30,
        H1 = 60,
        H2 = 120,
        H4 = 240,
        D1 = 1440
    }
}
