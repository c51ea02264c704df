using Newtonsoft.Json;
using System;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Значения всех линий индикатора на одной свече. It is also read with the default serializer
    /// (ChartFunctions), so the date converter is set here by attribute.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class IndicatorValue
    {
        [JsonProperty("datetime")][JsonConverter(typeof(QuikDateTimeConverter))] public DateTime DateTime { get; protected set; }
        /// <summary>
        /// One value per line of the indicator, in line order.
        /// </summary>
        [JsonProperty("values")] public LineValue[] Values { get; protected set; }

        /// <summary>
        /// Val is null where the line has no value; DoesExist is the terminal's doesExist (1 or 0).
        /// </summary>
        public class LineValue
        {
            [JsonProperty("val")] public decimal? Val { get; protected set; }
            [JsonProperty("de")] public bool DoesExist { get; protected set; }
        }
    }
#pragma warning restore CS0649
}
