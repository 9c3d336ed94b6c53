// Stand-in for the engine's PlayerPrefs: ints, floats and strings by key, kept in the JSON file that
// PLAYERPREFS_FILE names (in memory only when it names none), so a second start finds what the first stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Data
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int> ();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float> ();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string> ();
		}

		static Data data;

		static string File {
			get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE"); }
		}

		static Data Prefs {
			get {
				if (data == null)
					data = File != null && System.IO.File.Exists (File) ? JsonSerializer.Deserialize<Data> (System.IO.File.ReadAllText (File)) : new Data ();
				return data;
			}
		}

		internal static void Reload ()
		{
			data = null;
		}

		static void Set<T> (Dictionary<string, T> into, string key, T value)
		{
			Prefs.ints.Remove (key);
			Prefs.floats.Remove (key);
			Prefs.strings.Remove (key);
			into [key] = value;
			// Each set writes the whole store to the file at once, unlike the engine, which writes
			// to disk only on Save or when the player quits.
			if (File != null)
				System.IO.File.WriteAllText (File, JsonSerializer.Serialize (data));
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Prefs.ints.TryGetValue (key, out int v) ? v : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return Prefs.floats.TryGetValue (key, out float v) ? v : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return Prefs.strings.TryGetValue (key, out string v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Set (Prefs.ints, key, value);
		}

		public static void SetFloat (string key, float value)
		{
			Set (Prefs.floats, key, value);
		}

		public static void SetString (string key, string value)
		{
			Set (Prefs.strings, key, value);
		}
	}
}
