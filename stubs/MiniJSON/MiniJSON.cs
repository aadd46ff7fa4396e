// Stand-in for MiniJSON (prime31's MiniJsonExtensions, not shipped here): toJson and hashtableFromJson, with the parsing and
// writing handed to System.Text.Json. Objects become Hashtable, arrays ArrayList, numbers double; null on text that is not JSON.
// Also declares the Facebook.MiniJSON namespace, which a script imports without using any of its members.
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

public static class MiniJsonExtensions
{
	public static string toJson (this Hashtable obj)
	{
		using (MemoryStream stream = new MemoryStream ()) {
			using (Utf8JsonWriter writer = new Utf8JsonWriter (stream)) {
				Write (writer, obj);
			}
			return Encoding.UTF8.GetString (stream.ToArray ());
		}
	}

	public static Hashtable hashtableFromJson (this string json)
	{
		try {
			using (JsonDocument document = JsonDocument.Parse (json)) {
				return Read (document.RootElement) as Hashtable;
			}
		} catch (JsonException) {
			return null;
		} catch (ArgumentNullException) {
			return null;
		}
	}

	static object Read (JsonElement element)
	{
		switch (element.ValueKind) {
		case JsonValueKind.Object:
			Hashtable table = new Hashtable ();
			foreach (JsonProperty property in element.EnumerateObject ())
				table [property.Name] = Read (property.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList ();
			foreach (JsonElement item in element.EnumerateArray ())
				list.Add (Read (item));
			return list;
		case JsonValueKind.String:
			return element.GetString ();
		case JsonValueKind.Number:
			return element.GetDouble ();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}

	static void Write (Utf8JsonWriter writer, object value)
	{
		if (value == null) {
			writer.WriteNullValue ();
		} else if (value is string) {
			writer.WriteStringValue ((string)value);
		} else if (value is bool) {
			writer.WriteBooleanValue ((bool)value);
		} else if (value is IDictionary) {
			writer.WriteStartObject ();
			foreach (DictionaryEntry entry in (IDictionary)value) {
				writer.WritePropertyName (entry.Key.ToString ());
				Write (writer, entry.Value);
			}
			writer.WriteEndObject ();
		} else if (value is IList) {
			writer.WriteStartArray ();
			foreach (object item in (IList)value)
				Write (writer, item);
			writer.WriteEndArray ();
		} else if (value is char) {
			writer.WriteStringValue (value.ToString ());
		} else if (value is IConvertible && !(value is Enum)) {
			writer.WriteNumberValue (Convert.ToDouble (value, System.Globalization.CultureInfo.InvariantCulture));
		} else {
			writer.WriteStringValue (value.ToString ());
		}
	}
}

namespace Facebook.MiniJSON
{
}
