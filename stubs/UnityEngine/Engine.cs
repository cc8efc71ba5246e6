// Stand-in for UnityEngine's static services: Time, Debug, Application, Input, PlayerPrefs, Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This advances only by the frame steps fed to Advance, so it always equals unscaledTime,
        /// whereas Unity reports wall-clock seconds since startup that keep running between frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        /// <summary>
        /// The getter returns Host.FrameTime and the setter ignores its value, whereas setting
        /// fixedDeltaTime in Unity changes the fixed physics step.
        /// </summary>
        public static float fixedDeltaTime { get { return Host.FrameTime; } set { } }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void ResetClock() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0f; frameCount = 0; timeScale = 1f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
        /// <summary>
        /// These overloads draw nothing, whereas Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Application
    {
        /// <summary>
        /// This is fixed at true, whereas Unity returns false in edit mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static void Quit() { Host.QuitRequested = true; }
    }

    public enum KeyCode { None = 0, Space = 32, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.downNow.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Host.upNow.Contains(key); }
    }

    // 키 값은 JSON 파일에 둔다 (경로: 환경변수 VB_PLAYERPREFS, 없으면 사용자 폴더)
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> data;
        static string loadedFrom;

        public static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("VB_PLAYERPREFS");
                return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VirtualBarista", "playerprefs.json") : p;
            }
        }

        static Dictionary<string, JsonElement> Data
        {
            get
            {
                string path = FilePath;
                if (data == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
                }
                return data;
            }
        }

        /// <summary>
        /// Every set writes the whole file to disk at once, whereas Unity keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Data[key] = JsonSerializer.SerializeToElement(value); Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement e;
            return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (e.TryGetInt32(out int i) ? i : (int)e.GetDouble()) : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            JsonElement e;
            return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement e;
            return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Host.LoadResource(path, typeof(T)); }
        public static Object Load(string path) { return Host.LoadResource(path, null); }
        public static T[] LoadAll<T>(string path) where T : Object { return Host.LoadAllResources(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path) { return Host.LoadAllResources(path, null); }
    }
}

namespace StandIn
{
    using UnityEngine;

    public static partial class Host
    {
        internal static readonly HashSet<KeyCode> downNow = new HashSet<KeyCode>(), upNow = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> keyEvents = new List<KeyValuePair<KeyCode, bool>>();
        static readonly object keyLock = new object();

        // 다음 프레임에 키가 눌리고(Press) 떼어진다(Release)
        public static void Press(KeyCode key) { lock (keyLock) keyEvents.Add(new KeyValuePair<KeyCode, bool>(key, true)); }
        public static void Release(KeyCode key) { lock (keyLock) keyEvents.Add(new KeyValuePair<KeyCode, bool>(key, false)); }

        static void InputStepBegin()
        {
            downNow.Clear(); upNow.Clear();
            lock (keyLock)
            {
                foreach (var e in keyEvents)
                {
                    if (e.Value) downNow.Add(e.Key);
                    else upNow.Add(e.Key);
                }
                keyEvents.Clear();
            }
        }

        static void ResetInput()
        {
            downNow.Clear(); upNow.Clear();
            lock (keyLock) keyEvents.Clear();
            InputResetHooks?.Invoke();
        }
        internal static event Action InputResetHooks;
    }
}
