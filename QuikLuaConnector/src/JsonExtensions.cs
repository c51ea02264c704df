/*
 * Wraps Newtonsoft.Json with fixed settings. The extension methods write any value as compact or
 * indented JSON with null properties left out, and read JSON with type names ignored and decimal
 * targets routed through DecimalFormatConverter. The two converters only read: they turn floats,
 * integers, numeric strings and nulls into decimal or long, clamping or falling back to zero
 * rather than failing on out-of-range or unparseable input. LongFormatConverter is not part of
 * these settings and applies only where a serializer adds it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuikLuaConnector
{
    internal static class JsonExtensions
    {
        public static T FromJson<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json, DeserializeSettings);
        }

        public static object FromJson(this string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, DeserializeSettings);
        }

        public static string ToJson<T>(this T obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None, SerializeSettings);
        }

        public static string ToJsonFormatted<T>(this T obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.Indented, SerializeSettings);
        }

        /// <summary>
        /// With FloatParseHandling.Double, every non-integer JSON number reaches
        /// DecimalFormatConverter as a Float token holding a double.
        /// </summary>
        private static JsonSerializerSettings DeserializeSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.None,
            FloatParseHandling = FloatParseHandling.Double,
            Converters = new List<JsonConverter> { new DecimalFormatConverter() }
        };

        /// <summary>
        /// NullValueHandling.Ignore leaves null-valued properties out of the output, so a null
        /// field is absent rather than written as null.
        /// </summary>
        private static JsonSerializerSettings SerializeSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.None,
            TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
            NullValueHandling = NullValueHandling.Ignore,
        };
    }

    internal class DecimalFormatConverter : JsonConverter
    {
        /// <summary>
        /// Clamping bounds: casting a double outside decimal's range to decimal throws
        /// OverflowException, so values at or beyond these map to decimal.MaxValue or
        /// decimal.MinValue instead.
        /// </summary>
        private static readonly double MaxDecimalAsDouble = (double)decimal.MaxValue;
        private static readonly double MinDecimalAsDouble = (double)decimal.MinValue;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(decimal) || objectType == typeof(decimal?);
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts by token kind. A JSON null yields null only for decimal?; a null for plain
        /// decimal, or any other kind such as a boolean or an object, throws
        /// JsonSerializationException.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken t = JToken.Load(reader);
            if (t.Type == JTokenType.Float)
            {
                double val = (double)t;
                // Example: 1e30 is above about 7.92e28, so decimal.MaxValue is returned instead of
                // overflowing.
                if (val >= MaxDecimalAsDouble) { return decimal.MaxValue;}
                if (val <= MinDecimalAsDouble) { return decimal.MinValue;}
                return (decimal)val;
            }
            else if (t.Type == JTokenType.Integer) { return (decimal)t; }
            else if (t.Type == JTokenType.String)
            {
                decimal dec_val = 0;
                // NumberStyles.Number allows a sign, thousands separators and a point but no
                // exponent, so "1,234.50" parses here while "1.5E-3" falls through to the double
                // parse.
                if (decimal.TryParse((string)t, NumberStyles.Number, CultureInfo.InvariantCulture, out dec_val)) { return Normalize(dec_val); }

                double val = 0;
                if (double.TryParse((string)t, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                {
                    if (val >= MaxDecimalAsDouble) { return decimal.MaxValue; }
                    if (val <= MinDecimalAsDouble) { return decimal.MinValue; }
                    return Normalize((decimal)val);
                }
                // A string that neither parse accepts becomes 0 rather than an error.
                return 0m;
            }
            else if (t.Type == JTokenType.Null && objectType == typeof(decimal?)) { return null; }
            throw new JsonSerializationException("Unexpected token type: " + t.Type);
        }

        /// <summary>
        /// Dividing by one written with 28 fractional zeros removes trailing zeros from the scale
        /// without changing the value, e.g. 12.3400 becomes 12.34.
        /// </summary>
        private decimal Normalize(decimal value)
        {
            return value / 1.0000000000000000000000000000m;
        }
    }

    internal class LongFormatConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(long) || objectType == typeof(long?);
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken t = JToken.Load(reader);
            // A float goes through its text to decimal and Convert.ToInt64, which rounds halves to
            // even (2.5 gives 2, 3.5 gives 4); out-of-range or unparseable values give 0.
            if (t.Type == JTokenType.Float)
            {
                decimal val = 0;
                if (decimal.TryParse((string)t, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                {
                    if (val >= long.MinValue && val <= long.MaxValue) { return (Convert.ToInt64(val)); }
                }
                return 0L;
            }
            else if (t.Type == JTokenType.Integer) { return (long)t; }
            else if (t.Type == JTokenType.Null && objectType == typeof(long?)) { return null; }
            throw new JsonSerializationException("Unexpected token type: " + t.Type);
        }
    }
}
