// Stand-in for the game engine's scene management: scenes are code registered with the host by
// build index; LoadScene takes effect at the end of the frame. Not the engine: written from what
// src/ calls.
using StandIn;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; }
        public string name => "Scene" + buildIndex;
        public Scene(int buildIndex) { this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => Host.activeScene;
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
        internal static void RaiseLoaded(Scene scene)
        {
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded?.GetInvocationList() ?? new System.Delegate[0])
                Host.Guard(() => handler(scene, LoadSceneMode.Single));
        }
        internal static void ClearHandlers() => sceneLoaded = null;
    }
}
