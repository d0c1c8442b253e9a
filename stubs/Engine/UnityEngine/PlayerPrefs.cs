// Stand-in for the Unity engine's PlayerPrefs: int, float and string values by key, kept in memory
// and written as JSON to PlayerPrefs.txt in the data folder on every change; read lazily from there.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly object gate = new object();
        private static Store store;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        // Forgets the values in memory; the next access reads the file of the current data folder.
        internal static void Reload()
        {
            lock (gate)
            {
                store = null;
            }
        }

        private static Store Values
        {
            get
            {
                if (store == null)
                {
                    string path = FilePath;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (gate)
            {
                int value;
                return Values.ints.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            lock (gate)
            {
                float value;
                return Values.floats.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (gate)
            {
                string value;
                return Values.strings.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (gate)
            {
                Remove(key);
                Values.ints[key] = value;
                Write();
            }
        }

        public static void SetFloat(string key, float value)
        {
            lock (gate)
            {
                Remove(key);
                Values.floats[key] = value;
                Write();
            }
        }

        public static void SetString(string key, string value)
        {
            lock (gate)
            {
                Remove(key);
                Values.strings[key] = value ?? "";
                Write();
            }
        }

        public static bool HasKey(string key)
        {
            lock (gate)
            {
                Store s = Values;
                return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                Remove(key);
                Write();
            }
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                store = new Store();
                Write();
            }
        }

        public static void Save()
        {
            lock (gate)
            {
                Write();
            }
        }

        private static void Remove(string key)
        {
            Store s = Values;
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
        }

        /// <summary>
        /// Each Set, DeleteKey and DeleteAll rewrites the whole file at once. Unity instead keeps
        /// changes in memory until Save or application quit, and stores them per platform (the
        /// registry on Windows, a plist on macOS), not in a file in the data folder.
        /// </summary>
        private static void Write()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
