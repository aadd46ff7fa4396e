// Stand-in for WyrmTale's JSON class (the third-party JSON helper, not shipped here): the members CCSpriteFrameCache uses.
// Parsing and writing are handed to System.Text.Json; objects become JSON instances, arrays List<object>, numbers double.
// The Vector2 and Rect conversions read the keys a TexturePacker atlas really has ({w,h} and {x,y,w,h}) as well as x/y/width/height/left/top.
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace WyrmTale
{
	public class JSON
	{
		public Dictionary<string, object> fields = new Dictionary<string, object> ();

		public string serialized {
			get {
				using (MemoryStream stream = new MemoryStream ()) {
					using (Utf8JsonWriter writer = new Utf8JsonWriter (stream)) {
						Write (writer, this);
					}
					return Encoding.UTF8.GetString (stream.ToArray ());
				}
			}
			set {
				fields = new Dictionary<string, object> ();
				using (JsonDocument document = JsonDocument.Parse (value)) {
					if (document.RootElement.ValueKind == JsonValueKind.Object)
						fields = ((JSON)Read (document.RootElement)).fields;
				}
			}
		}

		public JSON ToJSON (string key)
		{
			object value;
			if (fields.TryGetValue (key, out value) && value is JSON)
				return (JSON)value;
			return new JSON ();
		}

		public string ToString (string key)
		{
			object value;
			if (fields.TryGetValue (key, out value) && value != null)
				return Convert.ToString (value, System.Globalization.CultureInfo.InvariantCulture);
			return string.Empty;
		}

		public override string ToString ()
		{
			return serialized;
		}

		public static explicit operator Vector2 (JSON value)
		{
			return new Vector2 (value.Number ("x", "w", "width"), value.Number ("y", "h", "height"));
		}

		public static explicit operator Rect (JSON value)
		{
			return new Rect (value.Number ("x", "left"), value.Number ("y", "top"), value.Number ("w", "width"), value.Number ("h", "height"));
		}

		float Number (params string[] keys)
		{
			foreach (string key in keys) {
				object value;
				if (fields.TryGetValue (key, out value) && value != null)
					return Convert.ToSingle (value, System.Globalization.CultureInfo.InvariantCulture);
			}
			return 0f;
		}

		static object Read (JsonElement element)
		{
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				JSON json = new JSON ();
				foreach (JsonProperty property in element.EnumerateObject ())
					json.fields [property.Name] = Read (property.Value);
				return json;
			case JsonValueKind.Array:
				List<object> list = new List<object> ();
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
			} else if (value is JSON) {
				writer.WriteStartObject ();
				foreach (KeyValuePair<string, object> field in ((JSON)value).fields) {
					writer.WritePropertyName (field.Key);
					Write (writer, field.Value);
				}
				writer.WriteEndObject ();
			} else if (value is string) {
				writer.WriteStringValue ((string)value);
			} else if (value is bool) {
				writer.WriteBooleanValue ((bool)value);
			} else if (value is IList) {
				writer.WriteStartArray ();
				foreach (object item in (IList)value)
					Write (writer, item);
				writer.WriteEndArray ();
			} else {
				writer.WriteNumberValue (Convert.ToDouble (value, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
	}
}
