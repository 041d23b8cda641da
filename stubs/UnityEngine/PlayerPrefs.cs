// Stand-in for Unity's PlayerPrefs: ints and strings kept in one JSON file (PlayerPrefs.FilePath), written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public string device { get; set; }
        }

        public static string FilePath { get; set; } = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";
        internal static string s_loadedPath;
        static Store s_store;

        // Loaded lazily, and again when FilePath changes or Engine.Reset runs.
        static Store Data
        {
            get
            {
                if (s_store == null || s_loadedPath != FilePath)
                {
                    s_loadedPath = FilePath;
                    s_store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
                }
                return s_store;
            }
        }

        public static void Save()
        {
            Store d = Data;
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
        public static void SetString(string key, string value) { Set(Data.strings, key, value ?? ""); }
        // The file is written when a value changes.
        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            // Unity keeps changed prefs in memory until Save is called or the application quits.
            if (into.TryGetValue(key, out T old) && Equals(old, value)) return;
            Store d = Data;
            d.ints.Remove(key); d.strings.Remove(key);
            into[key] = value;
            Save();
        }

        public static bool HasKey(string key) { Store d = Data; return d.ints.ContainsKey(key) || d.strings.ContainsKey(key); }

        internal static string DeviceId()
        {
            Store d = Data;
            if (string.IsNullOrEmpty(d.device))
            {
                d.device = Guid.NewGuid().ToString("N");
                Save();
            }
            return d.device;
        }
    }
}
