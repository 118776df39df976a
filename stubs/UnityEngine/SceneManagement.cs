// Stand-in for the Unity engine (not the engine itself): scenes load by name through builders that
// the host registers; the load happens at the end of the frame (shared/ENGINE.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Host hook: builds each scene's objects by the scene's name.</summary>
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        private static string active = "";
        private static (string name, AsyncOperation operation)? pending;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            if (!Builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return operation;
            }
            operation.progress = 0.9f;
            pending = (sceneName, operation);
            return operation;
        }

        internal static void Reset()
        {
            active = "";
            pending = null;
            sceneLoaded = null;
        }

        // Everything not kept by DontDestroyOnLoad goes, the new scene is built and woken, and every
        // behaviour hears OnLevelWasLoaded.
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            var (name, operation) = pending.Value;
            pending = null;
            foreach (var root in Engine.roots.Where(r => !r.keep).ToList())
                Engine.Remove(root);
            active = name;
            Engine.building = true;
            try
            {
                Builders[name]();
            }
            finally
            {
                Engine.building = false;
            }
            foreach (var root in Engine.roots.ToList())
                Engine.Refresh(root);
            int index = Builders.Keys.ToList().IndexOf(name);
            foreach (var b in Engine.Components<MonoBehaviour>().Where(b => b.live))
                Engine.Send(b, "OnLevelWasLoaded", index);
            operation.isDone = true;
            operation.progress = 1f;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
