// Stand-in for the Unity engine's scene manager: a load happens at the end of the frame and runs the
// scene builder registered under that name (stand-in-only builders; none gives an empty scene).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>Stand-in only: what builds each scene's objects.</summary>
        public static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
        internal static string activeName = "";
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = activeName }; }
        internal static void Loaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
    }
}
