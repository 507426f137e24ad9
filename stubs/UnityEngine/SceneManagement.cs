// Stand-in for Unity's scene loading: the example registers a builder per build index. Not Unity itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static AsyncOperation pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void Register(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        /// <summary>Destroys the scene's objects but those kept with DontDestroyOnLoad, then builds the new one.</summary>
        public static void LoadScene(int buildIndex)
        {
            foreach (var gameObject in Engine.objects.ToArray())
            {
                if (!gameObject.keep && gameObject.transform.parent == null)
                {
                    Engine.DestroyNow(gameObject);
                }
            }
            builders[buildIndex]();
            sceneLoaded?.Invoke(new Scene { buildIndex = buildIndex }, LoadSceneMode.Single);
        }

        /// <summary>The scene is loaded at the end of the frame in which its activation is allowed.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return pending = new AsyncOperation { sceneBuildIndex = sceneBuildIndex };
        }

        internal static void ActivatePending()
        {
            if (pending != null && pending.allowSceneActivation)
            {
                var index = pending.sceneBuildIndex;
                pending = null;
                LoadScene(index);
            }
        }
    }
}
