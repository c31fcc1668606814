// Stand-in for Unity's PlayerPrefs: kept in PlayerPrefs.json under the persistent data path, written on each Set.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.json"); } }
        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        public static int GetInt(string key) { return Data.ints.TryGetValue(key, out int v) ? v : 0; }
        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Saving on every Set differs from Unity, which by default writes to disk on Save or on
        /// quit.
        /// </summary>
        public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; Save(); }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }
        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.PersistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        internal static void Forget() { store = null; }
    }
}
