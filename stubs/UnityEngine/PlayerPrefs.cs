// Stand-in for Unity's PlayerPrefs: values kept in a plain text file (one "kind key=value" a line) whose path the host sets.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int space = line.IndexOf(' '), eq = line.IndexOf('=', space + 1);
				if (space < 0 || eq < 0) continue;
				string kind = line.Substring(0, space), key = Unescape(line.Substring(space + 1, eq - space - 1)), raw = Unescape(line.Substring(eq + 1));
				values[key] = kind == "int" ? int.Parse(raw, CultureInfo.InvariantCulture) : kind == "float" ? (object)float.Parse(raw, CultureInfo.InvariantCulture) : raw;
			}
		}

		public static void Save()
		{
			// Without a path set by the host, Save writes nothing, whereas Unity always writes the
			// values to its store.
			if (file == null) return;
			File.WriteAllLines(file, values.Select(p => (p.Value is int ? "int " : p.Value is float ? "float " : "string ") + Escape(p.Key) + "=" +
				Escape(System.Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e"); }
		static string Unescape(string s) { return s.Replace("\\e", "=").Replace("\\n", "\n").Replace("\\\\", "\\"); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}
}
