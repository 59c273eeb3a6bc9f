// Stand-in for the engine's runtime services: Time, Debug, PlayerPrefs (kept in memory),
// Application, ScreenCapture (writes a blank placeholder image: there is no renderer), Gizmos (no-ops).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
    }

    // Messages go to a log the host can read, not to the console.
    public static class Debug
    {
        public static readonly List<string> log = new List<string>();
        public static void Log(object message) => log.Add("" + message);
        public static void LogError(object message) => log.Add("Error: " + message);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.GetTempPath();
        public static bool quitRequested { get; set; }
        public static void Quit() => quitRequested = true;
    }

    public static class ScreenCapture
    {
        // A 1×1 transparent PNG: there is nothing drawn to capture.
        static readonly byte[] blank = System.Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, blank);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
