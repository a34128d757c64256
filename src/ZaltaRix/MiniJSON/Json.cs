/*
 * Converts between JSON text and nested plain collections, so callers can index a reply by key
 * without declaring types. Deserialize parses the text into a JsonDocument and walks it
 * recursively through ToObject. Serialize walks an object graph recursively through WriteValue
 * into a UTF-8 buffer, then decodes that buffer to a string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace ZaltaRix.MiniJSON
{
	/// <summary>
	/// JSON text to plain objects and back. An object reads as Dictionary&lt;string, object&gt;, an
	/// array as List&lt;object&gt;, a whole number as long, any other number as double, then string,
	/// bool and null. The parsing and writing are System.Text.Json's.
	/// </summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;

			// The document is disposed when the using ends, so ToObject copies every value into
			// new objects first; invalid text throws JsonException from Parse.
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return ToObject(document.RootElement);
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dic = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						// Indexer assignment, so a repeated property name keeps its last value
						// instead of throwing.
						dic[property.Name] = ToObject(property.Value);
					}
					return dic;

				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(ToObject(item));
					}
					return list;

				case JsonValueKind.String:
					return element.GetString();

				case JsonValueKind.Number:
					long whole;
					// A whole number within long range becomes long, anything else double: 42
					// gives 42L, 1.5 gives 1.5, and 10000000000000000000, too big for long, gives
					// 1E+19.
					if (element.TryGetInt64(out whole))
						return whole;
					return element.GetDouble();

				case JsonValueKind.True:
					return true;

				case JsonValueKind.False:
					return false;
			}

			return null;
		}

		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				// UnsafeRelaxedJsonEscaping leaves non-ASCII and HTML-sensitive characters
				// unescaped, so text in other scripts is written as is.
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					WriteValue(writer, obj);
				}
				// Runs after the writer's using has ended, because disposing the writer flushes
				// its buffer into the stream.
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static void WriteValue(Utf8JsonWriter writer, object value)
		{
			// The order of the tests matters: string and IDictionary come before IEnumerable,
			// since both are enumerable and would otherwise be written as arrays.
			if (value == null)
			{
				writer.WriteNullValue();
			}
			else if (value is string)
			{
				writer.WriteStringValue((string)value);
			}
			else if (value is bool)
			{
				writer.WriteBooleanValue((bool)value);
			}
			else if (value is IDictionary)
			{
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					// Keys are written with ToString, so an int key 3 becomes the property name
					// "3".
					writer.WritePropertyName(entry.Key.ToString());
					WriteValue(writer, entry.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is IEnumerable)
			{
				writer.WriteStartArray();
				foreach (object item in (IEnumerable)value)
				{
					WriteValue(writer, item);
				}
				writer.WriteEndArray();
			}
			else if (value is char)
			{
				writer.WriteStringValue(value.ToString());
			}
			else if (value is float)
			{
				writer.WriteNumberValue((float)value);
			}
			else if (value is double)
			{
				writer.WriteNumberValue((double)value);
			}
			else if (value is decimal)
			{
				writer.WriteNumberValue((decimal)value);
			}
			else if (value is ulong)
			{
				// ulong has its own branch because Convert.ToInt64 throws OverflowException above
				// long.MaxValue.
				writer.WriteNumberValue((ulong)value);
			}
			else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long)
			{
				writer.WriteNumberValue(Convert.ToInt64(value));
			}
			else
			{
				// Anything else, such as an enum, is written as its ToString text, so an enum
				// becomes its member name.
				writer.WriteStringValue(value.ToString());
			}
		}
	} // class Json
} // namespace ZaltaRix.MiniJSON
