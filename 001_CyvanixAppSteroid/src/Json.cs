/*
 * Converts between JSON text and plain .NET objects. Deserialize parses with JsonDocument and
 * turns the element tree into objects through the recursive ToObject. Serialize streams any object
 * graph through the recursive Write into a UTF-8 buffer, which becomes the returned string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// JSON in the MiniJSON shape: objects become Dictionary&lt;string, object&gt; (IDictionary),
	/// arrays List&lt;object&gt; (IList), integers long, other numbers double. The parsing and
	/// writing are handed to System.Text.Json.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// Returns null for text that is not valid JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			// Null or empty input returns null without parsing, the same result that invalid text
			// gives.
			if (string.IsNullOrEmpty(json)) {
				return null;
			}
			try {
				// The document is disposed after ToObject has copied everything out, so no
				// JsonElement outlives the call.
				using (JsonDocument document = JsonDocument.Parse(json)) {
					return ToObject(document.RootElement);
				}
			} catch (JsonException) {
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream()) {
				// Disposing the writer flushes it, so the stream is read only after this inner
				// using block ends.
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream)) {
					Write(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject()) {
					// A repeated key keeps its last value: {"a":1,"a":2} gives a = 2.
					dict[property.Name] = ToObject(property.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray()) {
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long l;
				// A whole number that fits in 64 bits, such as 42, becomes a long; 1.5 falls
				// through and becomes a double.
				if (element.TryGetInt64(out l)) {
					return l;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		private static void Write(Utf8JsonWriter writer, object obj)
		{
			if (obj == null) {
				writer.WriteNullValue();
			} else if (obj is string) {
				writer.WriteStringValue((string)obj);
			} else if (obj is bool) {
				writer.WriteBooleanValue((bool)obj);
			} else if (obj is IDictionary) {
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)obj) {
					writer.WritePropertyName(entry.Key.ToString());
					Write(writer, entry.Value);
				}
				writer.WriteEndObject();
			} else if (obj is IEnumerable) {
				writer.WriteStartArray();
				foreach (object item in (IEnumerable)obj) {
					Write(writer, item);
				}
				writer.WriteEndArray();
			} else if (obj is float || obj is double || obj is decimal) {
				writer.WriteNumberValue(Convert.ToDouble(obj));
			} else if (obj is DateTime) {
				writer.WriteStringValue(((DateTime)obj).ToString("o"));
			} else if (obj is IConvertible && !(obj is char) && !(obj is Enum)) {
				writer.WriteNumberValue(Convert.ToInt64(obj));
			} else {
				writer.WriteStringValue(obj.ToString());
			}
		}
	}
}
