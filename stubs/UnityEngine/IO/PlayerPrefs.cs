// Stand-in for UnityEngine.PlayerPrefs: kept in Application.persistentDataPath/PlayerPrefs.json as
// {"ints": {...}, "floats": {...}, "strings": {...}}, read lazily from the current
// persistentDataPath (again when that path changes) and written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly string[] sections = { "ints", "floats", "strings" };
        private static Dictionary<string, object> values;
        private static string loadedFrom;

        static PlayerPrefs()
        {
            Engine.Resetting += () =>
            {
                values = null;
                loadedFrom = null;
            };
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath)
                {
                    return values;
                }
                loadedFrom = FilePath;
                values = new Dictionary<string, object>();
                if (File.Exists(loadedFrom))
                {
                    JsonObject root = JsonNode.Parse(File.ReadAllText(loadedFrom)).AsObject();
                    foreach (string section in sections)
                    {
                        if (!(root[section] is JsonObject entries))
                        {
                            continue;
                        }
                        foreach (var pair in entries)
                        {
                            values[pair.Key] = section == "ints" ? pair.Value.GetValue<int>()
                                : section == "floats" ? pair.Value.GetValue<float>()
                                : (object)pair.Value.GetValue<string>();
                        }
                    }
                }
                return values;
            }
        }

        private static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // The file is written on every set here, while Unity keeps changes in memory until
            // Save is called or the application quits.
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);

        public static int GetInt(string key) => Get(key, 0);

        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);

        public static void SetFloat(string key, float value) => Set(key, value);

        public static float GetFloat(string key) => Get(key, 0f);

        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);

        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static string GetString(string key) => Get(key, "");

        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            var root = new JsonObject();
            foreach (string section in sections)
            {
                root[section] = new JsonObject();
            }
            foreach (var pair in Values)
            {
                switch (pair.Value)
                {
                    case int i:
                        root["ints"][pair.Key] = i;
                        break;
                    case float f:
                        root["floats"][pair.Key] = f;
                        break;
                    default:
                        root["strings"][pair.Key] = (string)pair.Value;
                        break;
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            var options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            File.WriteAllText(loadedFrom, root.ToJsonString(options));
        }
    }
}
