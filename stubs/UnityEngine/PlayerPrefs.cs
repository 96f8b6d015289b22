// Stand-in for the UnityEngine engine API (PlayerPrefs): kept in playerprefs.txt under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Values load from the file on first use, and every SetInt, SetFloat, SetString or DeleteAll
	/// rewrites the whole file at once. Unity instead keeps changes in memory until Save is called
	/// or the application quits.
	/// </summary>
	public sealed class PlayerPrefs
	{
		// key -> value (int, float or string); file lines: TYPE<tab>KEY<tab>VALUE, with \\ \t \n escaped.
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string k = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "i") values[k] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[k] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[k] = v;
			}
		}

		static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static void Set(string key, object v) { Values[key] = v; Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}
