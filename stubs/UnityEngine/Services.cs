// Stand-in for the Unity engine's services: Time, Input, Screen, Camera, Application, SystemInfo,
// Debug, PlayerPrefs (kept in a plain text file), Resources (the output's Resources folder),
// JsonUtility and the attributes. Members marked "host" are what the start and tests drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public static int frameCount;
    }

    public enum KeyCode { None, Escape, Space, Return }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<string> held = new HashSet<string>();

        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// A name never held gives false here, unlike Unity, which throws an ArgumentException for
        /// a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }

        // host: the key goes down in the next frame.
        public static void PressKey(KeyCode key) { down.Add(key); }

        // host: a virtual button of the Input Manager is held or released.
        public static void HoldButton(string buttonName, bool hold)
        {
            if (hold) held.Add(buttonName); else held.Remove(buttonName);
        }

        internal static void EndFrame() { down.Clear(); }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static int sleepTimeout = -2;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Always this one camera and never null, unlike Unity, which finds the first enabled
        /// camera tagged MainCamera and gives null when there is none.
        /// </summary>
        public static Camera main { get; } = new Camera();
        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static event Action quitting;

        public static string temporaryCachePath
        {
            // A fixed folder under the system temp path, not a per-application folder as in Unity.
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Assembly-CSharp-cache")).FullName; }
        }

        public static void Quit()
        {
            // Only logs and raises quitting; the process keeps running, unlike a Unity player,
            // which shuts down.
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception); }
    }

    // Kept in a file of "type key=value" lines (type int or string), written on each change.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string file;

        // host: keeps the prefs in this file and loads what it holds; null keeps them in memory only.
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                int space = line.IndexOf(' '), eq = line.IndexOf('=');
                if (space < 0 || eq < space) continue;
                string type = line.Substring(0, space), key = line.Substring(space + 1, eq - space - 1), text = line.Substring(eq + 1);
                values[key] = type == "int" ? int.Parse(text) : (object)text;
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => (p.Value is int ? "int" : "string") + " " + p.Key + "=" + p.Value));
        }

        private static void Set(string key, object value)
        {
            values[key] = value;
            // Each Set writes the whole file at once, unlike Unity, which keeps changes in memory
            // until Save or a normal quit.
            Save();
        }
    }

    // Loads from the Resources folder beside the program: PNG files as sprites, others as text.
    public static class Resources
    {
        private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : Asset(file);
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Asset).Where(systemTypeInstance.IsInstanceOfType).ToArray();
        }

        private static Object Asset(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (file.EndsWith(".png")) return new Sprite { name = name };
            return new TextAsset(File.ReadAllText(file)) { name = name };
        }
    }

    // Fills the public fields whose names match the JSON keys; absent keys keep their defaults.
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
