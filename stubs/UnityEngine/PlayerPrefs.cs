// Stands in for UnityEngine.PlayerPrefs: kept in the file PlayerPrefs.txt under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static string s_File;

        static PlayerPrefs()
        {
            Load();
        }

        public static int GetInt(string key, int defaultValue = 0) => s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void DeleteKey(string key)
        {
            if (s_Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            s_Values.Clear();
            Save();
        }

        /// <summary>Writes every key to the file (each change is written at once as well).</summary>
        public static void Save()
        {
            var text = new StringBuilder();
            foreach (var kv in s_Values)
            {
                string kind = kv.Value is int ? "i" : "s";
                string value = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                text.Append(kind).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
            }
            File.WriteAllText(s_File, text.ToString());
        }

        static void Set(string key, object value)
        {
            // Each set is written to the file at once, where Unity keeps changes in memory until
            // Save or a normal quit.
            s_Values[key] = value;
            Save();
        }

        /// <summary>Reads the file of the current persistentDataPath (Engine.Boot calls this).</summary>
        internal static void Load()
        {
            s_Values.Clear();
            s_File = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (!File.Exists(s_File)) return;
            foreach (string line in File.ReadAllLines(s_File))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Uri.UnescapeDataString(parts[1]), value = Uri.UnescapeDataString(parts[2]);
                switch (parts[0])
                {
                    case "i": s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
                    default: s_Values[key] = value; break;
                }
            }
        }
    }
}
