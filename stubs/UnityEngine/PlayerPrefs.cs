// Stand-in for Unity's PlayerPrefs: typed key/values kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string storeFile;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                var file = FilePath;
                if (store == null || storeFile != file)
                {
                    storeFile = file;
                    store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) ?? new Store() : new Store();
                }
                return store;
            }
        }

        internal static void ClearCache() { store = null; storeFile = null; }

        static void Remove(Store s, string key) { s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); }

        /// <summary>
        /// Each setter writes the file at once, unlike Unity, which writes on Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value) { var s = Data; Remove(s, key); s.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { var s = Data; Remove(s, key); s.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { var s = Data; Remove(s, key); s.strings[key] = value ?? ""; Save(); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Data.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }

        public static bool HasKey(string key) { var s = Data; return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Remove(Data, key); Save(); }
        public static void DeleteAll() { var s = Data; s.ints.Clear(); s.floats.Clear(); s.strings.Clear(); Save(); }

        public static void Save()
        {
            var s = Data;
            File.WriteAllText(storeFile, JsonSerializer.Serialize(s));
        }
    }
}
