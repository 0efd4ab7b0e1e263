// Stand-in for the Unity engine: scenes and their loading, as src/ calls them. The host
// registers its scenes by build index and name.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; }
        public string name { get; }

        internal Scene(int buildIndex, string name)
        {
            this.buildIndex = buildIndex;
            this.name = name;
        }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => Host.activeScene;

        /// <summary>The scene is loaded at the end of this frame; the operation is done from then on.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Load(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Load(sceneName);

        static AsyncOperation Load(object scene)
        {
            Host.pendingScene = scene;
            return Host.pendingLoad = new AsyncOperation();
        }

        internal static void RaiseSceneLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);

        internal static void Clear() => sceneLoaded = null;
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>The namespace only: src/ names it and calls nothing in it.</summary>
    internal static class Placeholder
    {
    }
}
