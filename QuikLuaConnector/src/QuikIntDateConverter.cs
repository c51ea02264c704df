/*
 * Newtonsoft.Json converter that reads and writes DateTime values as integer dates in yyyyMMdd
 * form.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;


namespace QuikLuaConnector
{
	internal class QuikIntDateConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(DateTime);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			int intDate = serializer.Deserialize<int>(reader);
			// Values below 19700101, such as 0, map to DateTime.MinValue instead of reaching
			// ParseExact.
			if (intDate < 19700101)
			{
				return DateTime.MinValue;
			}
			return DateTime.ParseExact(intDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			// The date is written back as a plain int, so any time of day is dropped.
			serializer.Serialize(writer, Convert.ToInt32(((DateTime)value).ToString("yyyyMMdd")));
		}
	}
}
