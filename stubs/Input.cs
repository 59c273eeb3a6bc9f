// Stand-in for the engine's Input: the host says which keys are held this frame (Engine.Hold);
// presses and releases are the changes from the frame before.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        // The key's name as GetKey(string) takes it: "z", "5", "f1", "up", "space", "mouse 0"…
        public static string NameOf(KeyCode key)
        {
            string s = key.ToString();
            if (s.StartsWith("Alpha")) return s.Substring(5);
            if (s.EndsWith("Arrow")) return s.Substring(0, s.Length - 5).ToLowerInvariant();
            if (s.StartsWith("Mouse")) return "mouse " + s.Substring(5);
            return s.ToLowerInvariant();
        }

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
        public static bool GetKeyUp(string name) => !held.Contains(name) && before.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(NameOf(key));
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(NameOf(key));
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(NameOf(key));
        public static bool GetMouseButton(int button) => GetKey("mouse " + button);

        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown { get { foreach (string k in held) if (!before.Contains(k)) return true; return false; } }

        // Only "Horizontal" is wired: the arrows and a/d, with no smoothing.
        public static float GetAxisRaw(string axisName)
        {
            if (axisName != "Horizontal") return 0;
            return (GetKey("right") || GetKey("d") ? 1 : 0) - (GetKey("left") || GetKey("a") ? 1 : 0);
        }
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
    }
}
