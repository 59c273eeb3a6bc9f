// Stand-in for the engine's scene manager: the host gives the scene names in build order, a load
// happens at the end of the frame, and sceneLoaded is where the host builds that scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static List<string> buildScenes = new List<string>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        static Scene active = new Scene { name = "", buildIndex = -1 };
        internal static Scene? pending;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = new Scene { name = sceneName, buildIndex = buildScenes.IndexOf(sceneName) };
        public static void LoadScene(int sceneBuildIndex) => pending = new Scene { name = buildScenes[sceneBuildIndex], buildIndex = sceneBuildIndex };

        internal static void Reset() { buildScenes.Clear(); sceneLoaded = null; active = new Scene { name = "", buildIndex = -1 }; pending = null; }

        internal static void Finish()
        {
            if (pending == null) return;
            active = pending.Value;
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
