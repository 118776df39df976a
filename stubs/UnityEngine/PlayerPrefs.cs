// Stand-in for the Unity engine (not the engine itself): PlayerPrefs kept in a JSON file so that
// they survive a restart. PLAYERPREFS_FILE names the file; without it, playerprefs.json in the
// directory the game is started from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string path;
        private static bool dirty;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null)
                    return values;
                path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
                values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                        values[entry.Key] = entry.Value.ValueKind == JsonValueKind.Number ? entry.Value.GetInt32() : entry.Value.GetString();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            dirty = true;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            dirty = true;
        }

        /// <summary>Writes the values to the file; the engine does it at the end of every frame.</summary>
        public static void Save()
        {
            if (!dirty)
                return;
            File.WriteAllText(path, JsonSerializer.Serialize(values.OrderBy(e => e.Key).ToDictionary(e => e.Key, e => e.Value),
                new JsonSerializerOptions { WriteIndented = true }));
            dirty = false;
        }

        internal static void Reload()
        {
            values = null;
            dirty = false;
        }
    }
}
