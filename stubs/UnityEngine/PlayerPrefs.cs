// Stand-in for the Unity engine's PlayerPrefs: key=value lines in a text file, written on each set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The file is $PLAYERPREFS_PATH, else ~/.playerprefs, read on first use after a (re)load.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string s_path;

		internal static void Reload() { s_values = null; }
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values != null) return s_values;
				s_path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				if (string.IsNullOrEmpty(s_path))
					s_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
				s_values = new Dictionary<string, string>();
				if (File.Exists(s_path))
					foreach (string line in File.ReadAllLines(s_path))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) s_values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
				return s_values;
			}
		}
		static void Set(string key, string value)
		{
			Values[key] = value;
			Write();
		}
		static void Write() => File.WriteAllLines(s_path, s_values.Select(kv => kv.Key + "=" + kv.Value));

		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static float GetFloat(string key, float defaultValue = 0f) =>
			Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) => Set(key, value);
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Write();
		}
		/// <summary>
		/// Empty in this stub, because every set, and every delete that removes a key, already
		/// rewrites the whole file; Unity keeps changes in memory and writes them on Save or on
		/// quit.
		/// </summary>
		public static void Save() { }
	}
}
