// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, in memory, persisted to a JSON file when FilePath (stand-in extra) is set. Not the real engine.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> [type ("int", "float", "string"), value]
        static readonly Dictionary<string, string[]> values = new Dictionary<string, string[]>();
        static string path;

        // Stand-in extra: the file the preferences live in; setting a path loads it at once (replacing what is in memory),
        // every change writes it; null stops writing.
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                if (path == null) return;
                values.Clear();
                if (File.Exists(path))
                {
                    var read = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path));
                    if (read != null) foreach (var kv in read) values[kv.Key] = kv.Value;
                }
            }
        }
        internal static void Reset() { path = null; values.Clear(); }

        static string Get(string key, string type) { string[] v; return values.TryGetValue(key, out v) && v[0] == type ? v[1] : null; }
        /// <summary>
        /// Every change is written to the file at once. Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, string type, string value) { values[key] = new[] { type, value }; Save(); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        public static void Save()
        {
            if (path == null) return;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
