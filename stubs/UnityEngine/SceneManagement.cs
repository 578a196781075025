// Stand-in for the Unity engine's scene management (UnityEngine.SceneManagement): SceneManager, Scene; written for this project's callers.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string m_Name;

        internal Scene(string name)
        {
            m_Name = name;
        }

        public string name { get { return m_Name; } }
    }

    /// <summary>
    /// LoadScene takes effect at the end of the frame: every object not kept by DontDestroyOnLoad is
    /// destroyed, then SceneBuilder builds the new scene (there are no scene files).
    /// </summary>
    public static class SceneManager
    {
        private const string DefaultScene = "Main";
        private static string s_Active = DefaultScene;
        private static string s_Pending;

        /// <summary>Stub-only: builds the named scene; set by the start.</summary>
        public static Action<string> SceneBuilder;

        public static Scene GetActiveScene()
        {
            return new Scene(s_Active);
        }

        public static void LoadScene(string sceneName)
        {
            s_Pending = sceneName;
        }

        internal static void ProcessPendingLoad()
        {
            if (s_Pending == null) return;
            string sceneName = s_Pending;
            s_Pending = null;
            EngineLoop.UnloadSceneObjects();
            s_Active = sceneName;
            Debug.Log("Scene loaded: " + sceneName);
            if (SceneBuilder != null) SceneBuilder(sceneName);
        }

        internal static void ResetState()
        {
            s_Active = DefaultScene;
            s_Pending = null;
            SceneBuilder = null;
        }
    }
}
