// Stand-in for the Unity engine: PlayerPrefs, kept in a file that the host names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		// Reads the prefs kept in path; Save writes them back there.
		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				if (parts[0] == "int")
					values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "float")
					values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else
					values[key] = value;
			}
		}

		public static void Save()
		{
			// Without a file named by Open, this returns at once and the values are never written,
			// unlike Unity, which keeps prefs in its own platform store.
			if (file == null)
				return;
			StringBuilder text = new StringBuilder();
			List<string> keys = new List<string>(values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys) {
				object value = values[key];
				string kind = value is int ? "int" : (value is float ? "float" : "string");
				string written = value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
				text.Append(kind).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(written)).Append('\n');
			}
			File.WriteAllText(file, text.ToString());
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		}

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					i++;
					b.Append(s[i] == 't' ? '\t' : (s[i] == 'n' ? '\n' : s[i]));
				} else {
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}
}
