// Stand-in for UnityEngine.PlayerPrefs (Unity is not here): kept in a file (EngineHost.prefsFile), written
// at the end of a frame that changed it, so progress survives a restart of the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool dirty;

		static Dictionary<string, object> all
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				// Values come from the host's prefs file on first use, not from the platform store
				// Unity uses; each line holds a type, the escaped key and the escaped value, split
				// by tabs.
				if (!File.Exists(EngineHost.prefsFile)) return values;
				foreach (string line in File.ReadAllLines(EngineHost.prefsFile))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Uri.UnescapeDataString(p[1]), text = Uri.UnescapeDataString(p[2]);
					if (p[0] == "int") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
					else if (p[0] == "float") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
					else values[key] = text;
				}
				return values;
			}
		}

		internal static void save()
		{
			if (!dirty) return;
			dirty = false;
			var lines = new List<string>();
			foreach (KeyValuePair<string, object> e in all)
			{
				string type = e.Value is int ? "int" : e.Value is float ? "float" : "string";
				lines.Add(type + "\t" + Uri.EscapeDataString(e.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(e.Value, CultureInfo.InvariantCulture)));
			}
			File.WriteAllLines(EngineHost.prefsFile, lines);
		}

		internal static void forget() { values = null; dirty = false; }

		static T get<T>(string key, T fallback) { return all.TryGetValue(key, out object v) && v is T t ? t : fallback; }

		static void set(string key, object value) { all[key] = value; dirty = true; }

		public static void DeleteAll() { all.Clear(); dirty = true; }

		public static float GetFloat(string key) { return get(key, 0f); }

		public static int GetInt(string key) { return get(key, 0); }

		public static string GetString(string key) { return get(key, ""); }

		public static void SetFloat(string key, float value) { set(key, value); }

		public static void SetInt(string key, int value) { set(key, value); }

		public static void SetString(string key, string value) { set(key, value); }
	}
}
