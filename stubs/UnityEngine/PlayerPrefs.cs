// Stand-in of the Unity engine (not Unity): PlayerPrefs, kept in a JSON file in a folder that the start or a test sets.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string _folder = Path.Combine(Path.GetTempPath(), "newSanguo");
        static Dictionary<string, object> values;
        static bool dirty;

        /// <summary>Where the file lives; setting it reads that folder's file.</summary>
        public static string folder { get => _folder; set { _folder = value; values = null; } }
        static string file => Path.Combine(_folder, "playerprefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                // Unlike Unity, whose PlayerPrefs also hold floats (GetFloat, SetFloat), this stub
                // keeps only ints and strings, so every JSON number in the file is read back as an
                // int.
                if (File.Exists(file))
                    foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                        values[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; dirty = true; }
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) { Values[key] = value; dirty = true; }
        public static void DeleteKey(string key) { Values.Remove(key); dirty = true; }
        public static void DeleteAll() { Values.Clear(); dirty = true; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
            dirty = false;
        }
        internal static void Flush() { if (dirty) Save(); }
    }
}
