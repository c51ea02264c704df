namespace QuikLuaConnector.DataStructures
{
    public static class CandleIntervalExtensions
    {
        /// <summary>
        /// The numbers of the two enums match, so the cast keeps the interval; formatted into a
        /// script it gives the terminal's constant, for example INTERVAL_M5.
        /// </summary>
        public static DataSourceInterval ToDataSourceInterval(this CandleInterval interval)
        {
            return (DataSourceInterval)(int)interval;
        }
    }
}
