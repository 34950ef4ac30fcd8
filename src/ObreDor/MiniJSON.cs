/*
 * Converts between JSON text and plain .NET values through System.Text.Json. Deserialize parses
 * the text into a document and Read walks it recursively into dictionaries, lists and scalars.
 * Serialize writes the same shapes through Utf8JsonWriter, trying each kind of value in a fixed
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace ObreDor.MiniJSON
{
    /// <summary>
    /// JSON to and from Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double, string, bool and null.
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// Null for empty or malformed text.
        /// </summary>
        public static object Deserialize(string json)
        {
            // Null or empty text returns null without parsing.
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                using (var document = JsonDocument.Parse(json))
                {
                    // Read copies every value out before the document is disposed, so nothing
                    // returned depends on it.
                    return Read(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dictionary = new Dictionary<string, object>();
                    foreach (var property in e.EnumerateObject())
                    {
                        // Properties are read in document order, so a repeated key keeps its last
                        // value.
                        dictionary[property.Name] = Read(property.Value);
                    }
                    return dictionary;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in e.EnumerateArray())
                    {
                        list.Add(Read(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    // Numbers that fit a long come back as long, for example 42 becomes 42L.
                    // Others, such as 3.5 or integers beyond the long range, come back as double.
                    if (e.TryGetInt64(out l))
                    {
                        return l;
                    }
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    // Null and any other kind become null.
                    return null;
            }
        }

        /// <summary>
        /// Dictionaries, lists, numbers, strings, bools and null; anything else is written as its ToString().
        /// </summary>
        public static string Serialize(object o)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream))
                {
                    // The writer has to be disposed, which flushes it, before the stream is read.
                    // Otherwise the bytes could still be buffered.
                    Write(writer, o);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object o)
        {
            if (o == null)
            {
                w.WriteNullValue();
            }
            else if (o is string || o is char || o is Enum)
            {
                // Checked ahead of IEnumerable, which would otherwise write a string as an array
                // of characters. Enums are written by name.
                w.WriteStringValue(o.ToString());
            }
            else if (o is bool)
            {
                w.WriteBooleanValue((bool)o);
            }
            else if (o is IDictionary)
            {
                // Checked ahead of IEnumerable, because every IDictionary is also enumerable. Keys
                // become text through ToString.
                w.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)o)
                {
                    w.WritePropertyName(entry.Key.ToString());
                    Write(w, entry.Value);
                }
                w.WriteEndObject();
            }
            else if (o is IEnumerable)
            {
                w.WriteStartArray();
                foreach (var item in (IEnumerable)o)
                {
                    Write(w, item);
                }
                w.WriteEndArray();
            }
            else if (o is float || o is double || o is decimal)
            {
                var d = Convert.ToDouble(o);
                // NaN and infinities are written as null, since JSON numbers cannot hold them.
                if (double.IsNaN(d) || double.IsInfinity(d))
                    w.WriteNullValue();
                else if (o is float)
                    w.WriteNumberValue((float)o);
                else
                    w.WriteNumberValue(d);
            }
            else if (o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long)
            {
                // Every signed type and the smaller unsigned types fit in a long. ulong has its
                // own overload so large values keep their full range.
                w.WriteNumberValue(Convert.ToInt64(o));
            }
            else if (o is ulong)
            {
                w.WriteNumberValue((ulong)o);
            }
            else
            {
                // For example, a DateTime or any other unmatched object is written as its
                // ToString() text.
                w.WriteStringValue(o.ToString());
            }
        }
    }
}
