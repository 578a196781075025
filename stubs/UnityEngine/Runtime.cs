// Stand-in for the Unity engine's runtime services (UnityEngine): Debug, Application, PlayerPrefs, Screen, Input and their enums; written for this project's callers.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum RuntimePlatform
    {
        Android = 11
    }

    public enum SystemLanguage
    {
        English = 10,
        Unknown = 42
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>Writes one line per message to the console and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, "", ToText(message), "");
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, "[Warning] ", ToText(message), "");
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, "[Error] ", ToText(message), "");
        }

        public static void LogException(Exception exception)
        {
            // Stub-only: the exception is also recorded in EngineLoop.Exceptions before it is
            // logged; Unity only logs it.
            EngineLoop.Exceptions.Add(exception);
            Write(LogType.Exception, "[Exception] ", exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        private static string ToText(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        private static void Write(LogType type, string prefix, string condition, string stackTrace)
        {
            Console.WriteLine(prefix + condition);
            Application.RaiseLog(condition, stackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>Stub-only: set by Quit().</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Stub-only: every URL given to OpenURL, oldest first.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Always Android in this stub, unlike Unity, which reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>
        /// Always false here; Unity gives true when running inside the Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>
        /// Fixed to English, unlike Unity, which reads the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static string version
        {
            get
            {
                // Read from an environment variable, else "1.0.0"; Unity returns the version set
                // in the project's Player Settings.
                string v = Environment.GetEnvironmentVariable("BRILETEC_APP_VERSION");
                return string.IsNullOrEmpty(v) ? "1.0.0" : v;
            }
        }

        /// <summary>BRILETEC_PERSISTENT_DATA_PATH, else "persistent" beside the program; created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("BRILETEC_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "persistent");
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>BRILETEC_STREAMING_ASSETS_PATH, else "StreamingAssets" beside the program.</summary>
        public static string streamingAssetsPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("BRILETEC_STREAMING_ASSETS_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "StreamingAssets") : path;
            }
        }

        /// <summary>
        /// Unity stops the player here; this stub only sets QuitRequested and logs, so the program
        /// keeps running.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        /// <summary>
        /// Nothing is opened; the URL is only recorded and logged, unlike Unity, which hands it to
        /// the system.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        internal static void ResetState()
        {
            logMessageReceived = null;
            QuitRequested = false;
            OpenedUrls.Clear();
            targetFrameRate = -1;
        }
    }

    /// <summary>Key/value settings kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static string s_LoadedFrom;
        private static Dictionary<string, object> s_Values = new Dictionary<string, object>();

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (file != s_LoadedFrom)
                {
                    s_LoadedFrom = file;
                    s_Values = Load(file);
                }
                return s_Values;
            }
        }

        private static Dictionary<string, object> Load(string file)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(file)) return values;
            JObject json = JObject.Parse(File.ReadAllText(file));
            foreach (KeyValuePair<string, JToken> pair in json)
            {
                switch (pair.Value.Type)
                {
                    case JTokenType.Integer: values[pair.Key] = pair.Value.Value<int>(); break;
                    case JTokenType.Float: values[pair.Key] = pair.Value.Value<float>(); break;
                    case JTokenType.String: values[pair.Key] = pair.Value.Value<string>(); break;
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            // Each set or delete writes the file at once, unlike Unity, which writes PlayerPrefs
            // to disk on Save or on quit.
            Values[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void Save()
        {
            Dictionary<string, object> values = Values;
            File.WriteAllText(s_LoadedFrom, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        /// <summary>Drops the values in memory; the next use reads the file again.</summary>
        internal static void Forget()
        {
            s_LoadedFrom = null;
            s_Values = new Dictionary<string, object>();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait size 1080 by 1920, unlike Unity, which reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    /// <summary>No device input: a key is down only in the frame after the stub-only PressKey.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Next = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        /// <summary>Stub-only: the key goes down in the next frame (EngineLoop.Step).</summary>
        public static void PressKey(KeyCode key)
        {
            s_Next.Add(key);
        }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Next);
            s_Next.Clear();
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
        }

        internal static void Clear()
        {
            s_Next.Clear();
            s_Down.Clear();
        }
    }
}
