/*
 * Data source periods that match CandleInterval member for member. For example, INTERVAL_H1 and H1
 * are both 60, and INTERVAL_MN1 and MN are both 23200. A cast between the two enums therefore
 * keeps the period, but changing one value without the other breaks that match.
 */
namespace QuikLuaConnector.DataStructures
{
    public enum DataSourceInterval
    {
        INTERVAL_TICK = 0,
        INTERVAL_M1 = 1,
        INTERVAL_M2 = 2,
        INTERVAL_M3 = 3,
        INTERVAL_M4 = 4,
        INTERVAL_M5 = 5,
        INTERVAL_M6 = 6,
        INTERVAL_M10 = 10,
        INTERVAL_M15 = 15,
        INTERVAL_M20 = 20,
        INTERVAL_M30 = 30,
        INTERVAL_H1 = 60,
        INTERVAL_H2 = 120,
        INTERVAL_H4 = 240,
        INTERVAL_D1 = 1440,
        INTERVAL_W1 = 10080,
        INTERVAL_MN1 = 23200
    }
}
