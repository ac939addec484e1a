// Stand-in for the Unity engine: PlayerPrefs, Application, Debug and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static Store store;
        static string file;

        static Store S
        {
            get
            {
                var f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (store == null || f != file)
                {
                    file = f;
                    store = File.Exists(f) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(f), options) : new Store();
                }
                return store;
            }
        }
        /// <summary>
        /// Called by every Set and by DeleteAll, so each change reaches the JSON file at once,
        /// unlike Unity, which keeps changes in memory until PlayerPrefs.Save or the app quits.
        /// </summary>
        static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(store, options)); }

        public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { S.strings.Remove(key); store.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { S.ints.Remove(key); store.strings[key] = value; Save(); }
        public static void DeleteAll() { S.ints.Clear(); store.strings.Clear(); Save(); }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceivedThreaded;
        internal static void Log(string condition, string stackTrace, LogType type) { logMessageReceivedThreaded?.Invoke(condition, stackTrace, type); }

        /// <summary>
        /// Fixed here, unlike Unity, which takes the product name from the project's Player
        /// settings.
        /// </summary>
        public static string productName { get { return "ProtectedGirl"; } }
        /// <summary>
        /// UnityHost runs frames without pacing them by this value, unlike Unity, where it caps the
        /// frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath
        {
            get
            {
                // The UNITY_PERSISTENT_DATA_PATH environment variable, which Unity does not read,
                // overrides the path here, and the fallback has no company folder, unlike Unity on
                // Linux.
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", productName);
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception)
        {
            var condition = exception.GetType().Name + ": " + exception.Message;
            Console.Error.WriteLine(condition + Environment.NewLine + exception.StackTrace);
            Application.Log(condition, exception.StackTrace ?? "", LogType.Exception);
        }
        static void Write(object message, LogType type)
        {
            var condition = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(condition);
            Application.Log(condition, new System.Diagnostics.StackTrace(2, false).ToString(), type);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            using (var doc = JsonDocument.Parse(json)) return (T)Read(doc.RootElement, typeof(T));
        }

        // Public (and [SerializeField]) fields of [Serializable] classes; missing strings "" and lists empty, as Unity.
        static object Read(JsonElement e, Type t)
        {
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True;
            if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t.IsArray || t.IsGenericType)
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                if (e.ValueKind == JsonValueKind.Array) foreach (var x in e.EnumerateArray()) l.Add(Read(x, et));
                if (!t.IsArray) return l;
                var a = Array.CreateInstance(et, l.Count);
                l.CopyTo(a, 0);
                return a;
            }
            var o = Activator.CreateInstance(t, true);
            if (e.ValueKind == JsonValueKind.Object)
                foreach (var f in Serial.Fields(t))
                    if (e.TryGetProperty(f.Name, out var v) && v.ValueKind != JsonValueKind.Null) f.SetValue(o, Read(v, f.FieldType));
            Serial.Init(o);
            return o;
        }
    }
}
