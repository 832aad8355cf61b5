// Stand-in for the Unity engine, not Unity itself: scene loading. A load takes effect at the end of
// the frame; then sceneLoaded is raised, and the host builds the scene's objects in its handler.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        readonly string sceneName;

        internal Scene(string name) { sceneName = name; }

        public string name { get { return sceneName ?? ""; } }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }

        /// <summary>Single unloads every root not kept by DontDestroyOnLoad and makes the scene active; Additive keeps all.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.LoadScene(sceneName, mode);
        }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            UnityAction<Scene, LoadSceneMode> handlers = sceneLoaded;
            if (handlers != null) handlers(scene, mode);
        }

        internal static void ClearHandlers() { sceneLoaded = null; }
    }
}
