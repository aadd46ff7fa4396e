// Stand-in for Unity's UnityEngine.PlayerPrefs (engine not available here): values kept in memory and written to PlayerPrefs.json under Application.persistentDataPath on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		sealed class Entry
		{
			public string type { get; set; }	// "int", "float" or "string"
			public string value { get; set; }
		}

		static Dictionary<string, Entry> s_Values;
		static string s_Path;

		public const string FileName = "PlayerPrefs.json";

		// Reads the file again (call when Application.persistentDataPath may have changed).
		internal static void Reload()
		{
			s_Path = Path.Combine(Application.persistentDataPath, FileName);
			s_Values = new Dictionary<string, Entry>();
			if (!File.Exists(s_Path)) return;
			try
			{
				Dictionary<string, Entry> read = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(s_Path));
				if (read != null) s_Values = read;
			}
			catch (JsonException)
			{
				// an unreadable file counts as empty, as a fresh install
			}
		}

		static Dictionary<string, Entry> Values
		{
			get
			{
				// Each call rereads the file when Application.persistentDataPath now names another
				// folder, dropping the values held so far; Unity keeps preferences in a platform
				// store not tied to that path.
				if (s_Values == null || s_Path != Path.Combine(Application.persistentDataPath, FileName)) Reload();
				return s_Values;
			}
		}

		static void Set(string key, string type, string value)
		{
			Values[key] = new Entry { type = type, value = value };
			Save();
		}

		static Entry Get(string key, string type)
		{
			Entry e;
			if (key != null && Values.TryGetValue(key, out e) && e.type == type) return e;
			return null;
		}

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			Entry e = Get(key, "int");
			return e == null ? defaultValue : int.Parse(e.value, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			Entry e = Get(key, "float");
			return e == null ? defaultValue : float.Parse(e.value, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			Entry e = Get(key, "string");
			return e == null ? defaultValue : e.value;
		}

		public static bool HasKey(string key) { return key != null && Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (key != null && Values.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			Dictionary<string, Entry> values = Values;
			Directory.CreateDirectory(Path.GetDirectoryName(s_Path));
			File.WriteAllText(s_Path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
