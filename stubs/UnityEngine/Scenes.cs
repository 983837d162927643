// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and AsyncOperation: scenes come from registered builders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        internal virtual void Advance() => Complete();
        internal void Complete()
        {
            isDone = true;
            progress = 1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    internal class SceneData
    {
        internal int buildIndex;
        internal bool isLoaded;
    }

    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public bool isLoaded => data != null && data.isLoaded;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> registry = new Dictionary<int, Action>();
        static readonly List<SceneData> loaded = new List<SceneData>();
        static SceneData active, ddol;

        public static void RegisterScene(int buildIndex, string name, Action build) => registry[buildIndex] = build;

        internal static void Clear()
        {
            registry.Clear(); loaded.Clear(); active = null; ddol = null;
        }

        internal static SceneData Active()
        {
            if (active == null)
            {
                active = new SceneData { buildIndex = -1, isLoaded = true };
                loaded.Add(active);
            }
            return active;
        }

        internal static SceneData Ddol() => ddol ??= new SceneData { buildIndex = -1, isLoaded = true };

        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(loaded.Find(s => s.buildIndex == buildIndex));

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = LoadSceneAsync(sceneBuildIndex, mode);
            // Starting at 0.9 lets the first Advance activate the scene, as in Unity, where
            // LoadScene completes on the next frame.
            if (op != null) op.progress = 0.9f;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!registry.TryGetValue(sceneBuildIndex, out var build))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new LoadOperation { index = sceneBuildIndex, mode = mode, build = build };
            Engine.operations.Add(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            var scene = loaded.Find(s => s.buildIndex == sceneBuildIndex);
            // This stub can unload the last loaded scene, which Unity refuses to do.
            if (scene == null || !scene.isLoaded) return null;
            var op = new UnloadOperation { scene = scene };
            Engine.operations.Add(op);
            return op;
        }

        static void Destroy(SceneData scene)
        {
            foreach (var g in Engine.objects.ToArray())
                if (g.sceneData == scene && g.transform.parent == null) Engine.DestroyNow(g);
            scene.isLoaded = false;
            loaded.Remove(scene);
            if (active == scene) active = loaded.Count > 0 ? loaded[0] : null;
        }

        class LoadOperation : AsyncOperation
        {
            internal int index;
            internal LoadSceneMode mode;
            internal Action build;

            internal override void Advance()
            {
                // Each Advance adds 0.3 up to 0.9, so a LoadSceneAsync activates on the fourth
                // Advance (0, 0.3, 0.6, 0.9, then load), or later while allowSceneActivation is
                // false.
                if (progress < 0.9f || !allowSceneActivation) { progress = Math.Min(0.9f, progress + 0.3f); return; }
                var scene = new SceneData { buildIndex = index, isLoaded = true };
                if (mode == LoadSceneMode.Single) foreach (var s in loaded.ToArray()) Destroy(s);
                loaded.Add(scene);
                if (mode == LoadSceneMode.Single || active == null) active = scene;
                Engine.Build(scene, build);
                Complete();
            }
        }

        class UnloadOperation : AsyncOperation
        {
            internal SceneData scene;
            internal override void Advance()
            {
                if (scene.isLoaded) Destroy(scene);
                Complete();
            }
        }
    }
}
