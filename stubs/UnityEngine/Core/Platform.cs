// Stand-in for Unity's Time, Input, Screen, Application, SystemInfo, Debug and PlayerPrefs, driven by the Engine loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_Delta, s_Unscaled, s_FixedTime;
        static int s_Frame;
        static bool s_InFixed;
        public static float time => s_InFixed ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
        public static float unscaledTime => s_Unscaled;
        public static float fixedTime => s_FixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup => s_Unscaled;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => s_Frame;

        internal static void Advance(float dt)
        {
            s_Frame++;
            s_Unscaled += dt;
            s_Delta = dt * timeScale; s_Time += s_Delta;
        }
        internal static void BeginFixed() { s_InFixed = true; s_FixedTime += fixedDeltaTime; }
        internal static void EndFixed() { s_InFixed = false; }
        internal static void ResetClock() { s_Time = s_Delta = s_Unscaled = s_FixedTime = 0; s_Frame = 0; timeScale = 1; }
    }

    /// <summary>Mouse button state; a host sets it between frames, the edge flags last one frame.</summary>
    public static class Input
    {
        static readonly bool[] s_Held = new bool[3], s_Down = new bool[3], s_Up = new bool[3];
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetMouseButtonDown(int button) => s_Down[button];
        public static bool GetMouseButtonUp(int button) => s_Up[button];

        /// <summary>Host: press or release a mouse button.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (s_Held[button] == down) return;
            s_Held[button] = down;
            if (down) s_Down[button] = true; else s_Up[button] = true;
        }
        internal static void EndFrame() { Array.Clear(s_Down, 0, 3); Array.Clear(s_Up, 0, 3); }
        internal static void Reset() { Array.Clear(s_Held, 0, 3); EndFrame(); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
    public enum LogType { Error, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static bool isEditor => false;
        public static string version { get; set; } = "1.0.0";
        public static string productName { get; set; } = "BallDrop";
        public static string identifier { get; set; } = "com.balldrop.game";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Where saved data lives: $GAME_DATA_PATH, else the user's local application data folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), productName);
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static void Quit() { Engine.IsQuitting = true; }
        internal static void Report(string message, string stack, LogType type) => logMessageReceived?.Invoke(message, stack, type);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "device-" + Environment.MachineName.ToLowerInvariant();
    }

    public static class Debug
    {
        static void Write(string prefix, object message, LogType type, string stack = "")
        {
            var text = message?.ToString() ?? "Null";
            Console.WriteLine(prefix + text);
            Application.Report(text, stack, type);
        }
        public static void Log(object message) => Write("", message, LogType.Log);
        public static void LogWarning(object message) => Write("[Warning] ", message, LogType.Warning);
        public static void LogError(object message) => Write("[Error] ", message, LogType.Error);
        public static void LogException(Exception e) => Write("[Exception] ", e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace);
        public static void LogException(Exception e, Object context) => LogException(e);
    }

    /// <summary>Saved settings: a JSON file PlayerPrefs.json under Application.persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Values;
        static string s_Path;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                var path = FilePath;
                if (s_Values == null || s_Path != path)
                {
                    s_Path = path;
                    s_Values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) ?? new Dictionary<string, JsonElement>()
                        : new Dictionary<string, JsonElement>();
                }
                return s_Values;
            }
        }
        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (v.TryGetInt32(out var i) ? i : (int)v.GetDouble()) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }
}
