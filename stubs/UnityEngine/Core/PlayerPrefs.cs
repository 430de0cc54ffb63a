// Part of the Unity engine stand-in: PlayerPrefs, kept in memory and written through to a JSON file (env GAME_PREFS_FILE, else under the user's folder).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string File => Environment.GetEnvironmentVariable("GAME_PREFS_FILE") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-standin", "playerprefs.json");
		static Dictionary<string, object> V { get { if (values == null) Reload(); return values; } }
		public static void Reload()
		{
			values = new Dictionary<string, object>();
			if (System.IO.File.Exists(File))
				foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(System.IO.File.ReadAllText(File)) ?? values)
					values[kv.Key] = kv.Value is long l ? (int)l : kv.Value is double d ? (float)d : kv.Value;
		}
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File)));
			System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(V));
		}
		static void Set(string key, object value) { V[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) => V.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => V.ContainsKey(key);
		public static void DeleteKey(string key) { if (V.Remove(key)) Save(); }
		public static void DeleteAll() { V.Clear(); Save(); }
	}
}
