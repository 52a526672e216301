// Stand-in for Unity's UnityEngine.PlayerPrefs (not Unity's code): the key/value store is one JSON
// object in a file, at the path in the environment variable UNITY_PLAYERPREFS or else
// ~/.config/unity3d/playerprefs.json. It is read the first time it is needed and written back after
// every change. Strings are JSON strings, ints JSON integers and floats JSON numbers that always
// carry a '.' or an exponent, so each key keeps its type; as in Unity, reading a key as another type
// gives the default value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity's PlayerPrefs also has GetFloat(key), DeleteAll and Save, and this stub has none of
    /// them. Unity writes its store to disk only on Save or at quit. Here nothing is left to flush,
    /// because every Set and DeleteKey rewrites the file.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// The lock lets any thread read and write here, while Unity allows PlayerPrefs calls only
        /// from the main thread.
        /// </summary>
        private static readonly object s_Lock = new object();
        private static Dictionary<string, object> s_Values;   // string, int or float values
        private static List<string> s_Order;                    // keys in file order
        private static string s_Path;

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                return Values().ContainsKey(key);
            }
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (s_Lock)
            {
                object v;
                return Values().TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (s_Lock)
            {
                object v;
                return Values().TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
            }
        }

        public static float GetFloat(string key, float defaultValue)
        {
            lock (s_Lock)
            {
                object v;
                return Values().TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
            }
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                if (Values().Remove(key))
                {
                    s_Order.Remove(key);
                }
                Write();
            }
        }

        /// <summary>Stand-in only: forgets the in-memory copy, so the next call reads the file again,
        /// from the path UNITY_PLAYERPREFS names at that time.</summary>
        public static void Reload()
        {
            lock (s_Lock)
            {
                s_Values = null;
                s_Order = null;
                s_Path = null;
            }
        }

        private static void Set(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            lock (s_Lock)
            {
                Dictionary<string, object> values = Values();
                if (!values.ContainsKey(key))
                {
                    s_Order.Add(key);
                }
                values[key] = value;
                Write();
            }
        }

        private static string StorePath()
        {
            string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
            if (string.IsNullOrEmpty(path))
            {
                string home = Environment.GetEnvironmentVariable("HOME");
                if (string.IsNullOrEmpty(home))
                {
                    home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                }
                path = Path.Combine(home, ".config", "unity3d", "playerprefs.json");
            }
            return path;
        }

        private static Dictionary<string, object> Values()
        {
            if (s_Values != null)
            {
                return s_Values;
            }
            s_Path = StorePath();
            s_Values = new Dictionary<string, object>();
            s_Order = new List<string>();
            if (!File.Exists(s_Path))
            {
                return s_Values;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(s_Path)))
                {
                    if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    {
                        throw new FormatException("the top level is not a JSON object");
                    }
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        object value = Read(p.Value);
                        if (value == null)
                        {
                            continue;
                        }
                        if (!s_Values.ContainsKey(p.Name))
                        {
                            s_Order.Add(p.Name);
                        }
                        s_Values[p.Name] = value;
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("PlayerPrefs: cannot read " + s_Path + ", starting empty: " + e.Message);
                s_Values.Clear();
                s_Order.Clear();
            }
            return s_Values;
        }

        private static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    string raw = e.GetRawText();
                    int i;
                    if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && e.TryGetInt32(out i))
                    {
                        return i;
                    }
                    return (float)e.GetDouble();
                default:
                    return null;   // anything else is not a PlayerPrefs value
            }
        }

        private static void Write()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(s_Path));
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string tmp = s_Path + ".tmp";
            using (FileStream fs = new FileStream(tmp, FileMode.Create, FileAccess.Write))
            using (Utf8JsonWriter w = new Utf8JsonWriter(fs, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                w.WriteStartObject();
                foreach (string key in s_Order)
                {
                    object v = s_Values[key];
                    w.WritePropertyName(key);
                    if (v is string)
                    {
                        w.WriteStringValue((string)v);
                    }
                    else if (v is int)
                    {
                        w.WriteNumberValue((int)v);
                    }
                    else
                    {
                        w.WriteRawValue(FloatText((float)v));
                    }
                }
                w.WriteEndObject();
            }
            File.Move(tmp, s_Path, true);
        }

        private static string FloatText(float f)
        {
            if (float.IsNaN(f) || float.IsInfinity(f))
            {
                return "0.0";   // JSON has no such numbers
            }
            string s = f.ToString("R", CultureInfo.InvariantCulture);
            if (s.IndexOfAny(new[] { '.', 'E', 'e' }) < 0)
            {
                s += ".0";
            }
            return s;
        }
    }
}
