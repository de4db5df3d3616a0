// Stand-in for the Unity engine (UnityEngine.dll): Time, Application, Debug, Resources, PlayerPrefs,
// Screen, Input, GUI and QualitySettings. Time follows EngineHost's clock; prefs are kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return EngineHost.Time; } }
        public static float deltaTime { get { return EngineHost.DeltaTime; } }
        /// <summary>
        /// Returns the same engine-host clock as time, whereas Unity's realtimeSinceStartup counts
        /// real seconds and ignores timeScale.
        /// </summary>
        public static float realtimeSinceStartup { get { return EngineHost.Time; } }
        public static int frameCount { get { return EngineHost.FrameCount; } }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        static string s_strDataPath;
        static string s_strPersistentDataPath;

        /// <summary>
        /// Always reports WindowsPlayer, whatever machine the host runs on; Unity reports the
        /// platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName { get { return EngineHost.LoadedLevel; } }

        /// <summary>The project's Assets folder (002_Assets/src/Assets), found upwards from the program's folder.</summary>
        public static string dataPath
        {
            get
            {
                if (s_strDataPath == null)
                {
                    DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                    while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "002_Assets/src/Assets"))) dir = dir.Parent;
                    s_strDataPath = dir == null ? Environment.CurrentDirectory : Path.Combine(dir.FullName, "002_Assets/src/Assets");
                }
                return s_strDataPath;
            }
            set { s_strDataPath = value; }
        }

        public static string persistentDataPath
        {
            get
            {
                if (s_strPersistentDataPath == null) s_strPersistentDataPath = Path.Combine(Path.GetTempPath(), "NiuNiuPlayer");
                Directory.CreateDirectory(s_strPersistentDataPath);
                return s_strPersistentDataPath;
            }
            set { s_strPersistentDataPath = value; }
        }

        public static void LoadLevel(string name)
        {
            EngineHost.RequestLevel(name);
        }

        public static void Quit()
        {
            EngineHost.RequestQuit();
        }

        public static void CancelQuit()
        {
            EngineHost.CancelQuit();
        }

        public static void CaptureScreenshot(string filename)
        {
            // Only logs the file name and writes no file, unlike Unity, which saves a PNG
            // screenshot.
            Debug.Log("CaptureScreenshot: " + filename + " (no renderer)");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }
    }

    public class TextAsset : Object
    {
        internal byte[] m_bytes = new byte[0];

        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF'); } }
    }

    public static class Resources
    {
        /// <summary>Loads dataPath/Resources/path.* as a TextAsset (the project keeps its config texts there).</summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(Path.Combine(Application.dataPath, "Resources"), path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            // Takes the first file whose name is the path plus any extension and always wraps it
            // as a TextAsset, whereas Unity can return other asset types.
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                TextAsset asset = new TextAsset();
                asset.name = Path.GetFileName(path);
                asset.m_bytes = File.ReadAllBytes(file);
                return asset;
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            GC.Collect();
            return new AsyncOperation();
        }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.txt, one "key=type:value" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_dict;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (s_dict == null)
                {
                    s_dict = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0) s_dict[line.Substring(0, i)] = line.Substring(i + 1);
                        }
                    }
                }
                return s_dict;
            }
        }

        /// <summary>
        /// Rewrites the whole file on every set, whereas Unity keeps changes in memory until Save
        /// is called or the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Prefs) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines.ToArray());
        }

        static string Get(string key, string kind)
        {
            string v;
            if (!Prefs.TryGetValue(key, out v) || !v.StartsWith(kind + ":")) return null;
            return v.Substring(kind.Length + 1);
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        /// <summary>
        /// Newlines become spaces here so the one-line-per-key file keeps one entry per line; Unity
        /// keeps them.
        /// </summary>
        public static void SetString(string key, string value) { Set(key, "s:" + value.Replace("\n", " ")); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "i");
            return v == null ? defaultValue : int.Parse(v);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, "f");
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key, "s");
            return v == null ? defaultValue : v;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable sizes; Unity's Screen.width and height are read-only and follow the real
        /// window.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
    }

    public enum KeyCode
    {
        F10 = 291
    }

    /// <summary>No device: the host sets what is pressed and where the mouse is.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static List<KeyCode> keysDown = new List<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    /// <summary>No renderer: what OnGUI draws is kept as the last label's text.</summary>
    public static class GUI
    {
        public static string lastLabel;

        public static void Label(Rect position, string text)
        {
            lastLabel = text;
        }
    }

    public static class QualitySettings
    {
        public static int level = 3;

        public static void SetQualityLevel(int index)
        {
            level = index;
        }
    }
}
