// Stand-in for MiniJSON: Deserialize/Serialize on top of System.Text.Json, with MiniJSON's object shapes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        // object -> Dictionary<string, object>, array -> List<object>, integer -> long, other number -> double.
        // Text that is not JSON gives null.
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json)) return FromElement(doc.RootElement);
            }
            catch (JsonException) { return null; }
        }

        static object FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = FromElement(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) l.Add(FromElement(x));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long n;
                    return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Serialize(object obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    Write(w, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            switch (v)
            {
                case null: w.WriteNullValue(); return;
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case char c: w.WriteStringValue(c.ToString()); return;
                case float f: w.WriteNumberValue(f); return;
                case double db: w.WriteNumberValue(db); return;
                case decimal m: w.WriteNumberValue(m); return;
                // An enum is written as its number here; MiniJSON writes its name as a string.
                case Enum en: w.WriteNumberValue(Convert.ToInt64(en)); return;
                case IDictionary dict:
                    w.WriteStartObject();
                    foreach (DictionaryEntry de in dict) { w.WritePropertyName(de.Key.ToString()); Write(w, de.Value); }
                    w.WriteEndObject();
                    return;
                // Any other IEnumerable becomes an array here; MiniJSON builds arrays only from
                // IList and writes other values as strings.
                case IEnumerable list:
                    w.WriteStartArray();
                    foreach (object x in list) Write(w, x);
                    w.WriteEndArray();
                    return;
            }
            if (v is IConvertible && v.GetType().IsPrimitive) { w.WriteNumberValue(Convert.ToDecimal(v, CultureInfo.InvariantCulture)); return; }
            w.WriteStringValue(Convert.ToString(v, CultureInfo.InvariantCulture));
        }
    }
}
