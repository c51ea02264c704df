using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace QuikLuaConnector
{
	/// <summary>
	/// Reads the terminal's datetime table {year, month, day, week_day, hour, min, sec, ms, mcs}.
	/// </summary>
	internal class QuikDateTimeConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(DateTime);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			JToken t = JToken.Load(reader);
			if (t.Type != JTokenType.Object)
			{
				return DateTime.MinValue;
			}
			// A zero or invalid table, such as the canceled_datetime of a trade that was never
			// cancelled, reads as DateTime.MinValue.
			try
			{
				return new DateTime((int?)t["year"] ?? 0, (int?)t["month"] ?? 0, (int?)t["day"] ?? 0,
					(int?)t["hour"] ?? 0, (int?)t["min"] ?? 0, (int?)t["sec"] ?? 0, (int?)t["ms"] ?? 0);
			}
			catch (ArgumentOutOfRangeException)
			{
				return DateTime.MinValue;
			}
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			DateTime dt = (DateTime)value;
			serializer.Serialize(writer, new { year = dt.Year, month = dt.Month, day = dt.Day, hour = dt.Hour, min = dt.Minute, sec = dt.Second, ms = dt.Millisecond });
		}
	}
}
