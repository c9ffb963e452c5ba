// Stand-in for UnityEngine.SceneManagement: a list of scenes by build index that the player program
// registers with a builder each; LoadScene destroys what is not kept with DontDestroyOnLoad at the
// end of the frame and builds the next scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(int buildIndex)
        {
            this.buildIndex = buildIndex;
        }

        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static int pendingIndex = -1;

        internal static int activeSceneIndex = -1;

        static SceneManager()
        {
            Engine.Resetting += () =>
            {
                scenes.Clear();
                pendingIndex = -1;
                activeSceneIndex = -1;
            };
        }

        /// <summary>Stand-in only: registers the next build index with the code that builds its objects.</summary>
        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => new Scene(activeSceneIndex);

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded: it is not in the build settings.");
                return;
            }
            pendingIndex = sceneBuildIndex;
        }

        /// <summary>Stand-in only: loads a scene at once (the player program's start and tests).</summary>
        public static void LoadNow(int sceneBuildIndex)
        {
            pendingIndex = sceneBuildIndex;
            LoadPending();
        }

        internal static void LoadPending()
        {
            if (pendingIndex < 0)
            {
                return;
            }
            int index = pendingIndex;
            pendingIndex = -1;
            Engine.UnloadScene();
            activeSceneIndex = index;
            Engine.BeginDefer();
            scenes[index].build();
            Engine.EndDefer();
        }
    }
}
