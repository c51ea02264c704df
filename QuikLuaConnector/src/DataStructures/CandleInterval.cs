/*
 * Candle periods whose numeric values are lengths in minutes, with TICK as 0. Each value equals
 * the DataSourceInterval member of matching name, so an integer cast keeps the period.
 */
namespace QuikLuaConnector.DataStructures
{
    public enum CandleInterval
    {
        TICK = 0,
        M1 = 1,
        M2 = 2,
        M3 = 3,
        M4 = 4,
        M5 = 5,
        M6 = 6,
        M10 = 10,
        M15 = 15,
        M20 = 20,
        M30 = 30,
        H1 = 60,
        H2 = 120,
        H4 = 240,
        D1 = 1440,
        W1 = 10080,
        MN = 23200
    }
}
