// Stand-in for Unity's player loop: frame order, script messages, activation, destruction, coroutines, trigger physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<GameObject> pending = new List<GameObject>();
        internal static int suppress, assetDepth;
        internal static SceneData building;
        static Dictionary<(int, int), (Component a, Component b)> contacts = new Dictionary<(int, int), (Component, Component)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool quitSent, paused;

        public static List<Exception> errors = new List<Exception>();
        public static bool quitRequested { get; private set; }
        public static IEnumerable<GameObject> liveObjects => objects.ToArray();

        public static void Reset()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            objects.Clear(); coroutines.Clear(); operations.Clear(); destroyQueue.Clear(); nextFrame.Clear(); pending.Clear();
            contacts.Clear(); suppress = 0; assetDepth = 0; building = null;
            SceneManager.Clear(); Resources.Clear(); PlayerPrefs.Clear(); Time.Clear(); Input.Clear(); Screen.Clear();
            UnityEngine.Analytics.Analytics.events.Clear(); AndroidJavaObject.calls.Clear(); UnityEngine.Purchasing.TestStore.Clear(); UnityEngine.Audio.AudioMixer.shared = null;
            errors.Clear(); quitRequested = paused = false; quitSent = false;
        }

        /// <summary>
        /// No fixed-timestep pass runs, so FixedUpdate is never sent, unlike Unity, which calls it
        /// at the fixed rate alongside the frame loop.
        /// </summary>
        public static void Step(float deltaTime)
        {
            if (paused) { Time.Sleep(deltaTime); return; }
            Time.Advance(deltaTime);
            Input.BeginFrame();
            foreach (var op in operations.ToArray()) if (!op.isDone) Guard(op.Advance);
            operations.RemoveAll(o => o.isDone);
            var calls = nextFrame.ToArray(); nextFrame.Clear();
            foreach (var a in calls) Guard(a);
            var list = Behaviours<MonoBehaviour>();
            foreach (var b in list)
                if (b.isOn && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            foreach (var b in list) if (b.isOn && b.started && !b.destroyed) Send(b, "Update");
            RunCoroutines();
            foreach (var a in Behaviours<Animator>()) if (a.isOn) Guard(() => a.Advance(a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime));
            Triggers();
            foreach (var b in Behaviours<MonoBehaviour>()) if (b.isOn && b.started && !b.destroyed) Send(b, "LateUpdate");
            var due = destroyQueue.FindAll(d => d.time <= Time.time);
            destroyQueue.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
            Input.EndFrame();
        }

        public static void SendApplicationPause(bool pause)
        {
            paused = pause;
            foreach (var b in Behaviours<MonoBehaviour>()) if (b.awoken && !b.destroyed) Send(b, "OnApplicationPause", pause);
        }

        public static void SendApplicationQuit()
        {
            quitSent = true;
            foreach (var b in Behaviours<MonoBehaviour>()) if (b.awoken && !b.destroyed) Send(b, "OnApplicationQuit");
        }

        /// <summary>
        /// This only raises quitRequested and sends OnApplicationQuit once, and stepping goes on
        /// until the caller stops, whereas a built Unity player shuts down.
        /// </summary>
        internal static void Quit()
        {
            quitRequested = true;
            if (!quitSent) SendApplicationQuit();
        }

        internal static List<T> Behaviours<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var g in objects.ToArray())
                foreach (var c in g.components.ToArray()) if (c is T t) list.Add(t);
            return list;
        }

        internal static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Report(e); }
        }

        internal static MethodInfo FindMethod(Type type, string name, int arity)
        {
            if (methods.TryGetValue((type, name, arity), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && !m.IsGenericMethodDefinition && (arity < 0 ? n <= 1 : n == arity)) { found = m; break; }
                }
            return methods[(type, name, arity)] = found;
        }

        internal static object Send(object target, string name, params object[] args) => Invoke(target, FindMethod(target.GetType(), name, args.Length), args);

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            var ps = m.GetParameters();
            var a = new object[ps.Length];
            for (int i = 0; i < a.Length; i++)
                a[i] = i < args.Length ? args[i] : ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, a, null); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static SceneData DefaultScene() => assetDepth > 0 ? null : building ?? SceneManager.Active();

        internal static void Register(GameObject g)
        {
            if (g.sceneData == null) return;
            objects.Add(g);
            if (suppress > 0) pending.Add(g);
        }

        internal static void Defer(GameObject g)
        {
            if (!pending.Contains(g)) pending.Add(g);
            foreach (var c in g.transform.children) Defer(c.gameObject);
        }

        internal static void Flush()
        {
            if (suppress > 0) return;
            var list = pending.ToArray(); pending.Clear();
            foreach (var g in list) g.SyncSelf();
        }

        internal static void Build(SceneData scene, Action build)
        {
            var prev = building; building = scene; suppress++;
            try { build?.Invoke(); } catch (Exception e) { Report(e); }
            finally { building = prev; suppress--; }
            Flush();
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                var all = new List<GameObject>();
                Collect(g, all);
                foreach (var x in all)
                    foreach (var c in x.components.ToArray()) if (c is Behaviour b) b.Shutdown();
                foreach (var x in all)
                    foreach (var c in x.components.ToArray())
                    {
                        if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                        c.destroyed = true;
                    }
                if (g.transform.parent is Transform p) p.children.Remove(g.transform);
                foreach (var x in all) { x.destroyed = true; objects.Remove(x); }
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c is Behaviour b) b.Shutdown();
                if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                if (o is ScriptableObject) { Send(o, "OnDisable"); Send(o, "OnDestroy"); }
                o.destroyed = true;
            }
        }

        static void Collect(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (var c in g.transform.children.ToArray()) Collect(c.gameObject, all);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            while (!c.done)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); c.Stop(); return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.Stop(); return; }
                    continue;
                }
                var y = e.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y; c.frame = Time.frameCount;
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.frame == Time.frameCount) continue;
                // Only a Coroutine or an AsyncOperation is actually waited on; any other yielded
                // value that is not an IEnumerator, null included, counts as ready one Step later,
                // whereas Unity resumes each kind of yield instruction at its own time.
                bool ready = c.wait switch
                {
                    Coroutine o => o.done,
                    AsyncOperation op => op.isDone,
                    _ => true
                };
                if (ready) Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>
        /// Contacts are found once per Step from axis-aligned boxes. Only BoxCollider and
        /// BoxCollider2D get a size, so other shapes never overlap, rotation is ignored, no
        /// Rigidbody is needed and only Enter and Exit are sent. Unity tests the real shapes in its
        /// physics step, needs a Rigidbody on one side and also sends OnTriggerStay.
        /// </summary>
        static void Triggers()
        {
            var cols = new List<Component>();
            foreach (var c in Behaviours<Component>())
                if ((c is Collider c3 && c3.enabled || c is Collider2D c2 && c2.enabled) && c.gameObject.activeInHierarchy) cols.Add(c);
            var now = new Dictionary<(int, int), (Component, Component)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Component a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject || (a is Collider) != (b is Collider)) continue;
                    if (!IsTrigger(a) && !IsTrigger(b)) continue;
                    if (Overlap(a, b)) now[(a.GetInstanceID(), b.GetInstanceID())] = (a, b);
                }
            foreach (var kv in now)
                if (!contacts.ContainsKey(kv.Key)) SendTrigger(kv.Value.Item1, kv.Value.Item2, "Enter");
            foreach (var kv in contacts)
                if (!now.ContainsKey(kv.Key) && cols.Contains(kv.Value.a) && cols.Contains(kv.Value.b)) SendTrigger(kv.Value.a, kv.Value.b, "Exit");
            contacts = now;
        }

        static bool IsTrigger(Component c) => c is Collider c3 ? c3.isTrigger : ((Collider2D)c).isTrigger;

        static bool Overlap(Component a, Component b)
        {
            var (amin, amax) = Box(a);
            var (bmin, bmax) = Box(b);
            bool flat = a is Collider2D;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && (flat || amin.z < bmax.z && bmin.z < amax.z);
        }

        static (Vector3, Vector3) Box(Component c)
        {
            Vector3 center, size;
            var s = c.transform.lossyScale;
            if (c is BoxCollider b) { center = b.center; size = b.size; }
            else if (c is BoxCollider2D b2) { center = b2.offset; size = b2.size; }
            else { center = Vector3.zero; size = Vector3.zero; }
            var w = c.transform.TransformPoint(center);
            var half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
            return (w - half, w + half);
        }

        static void SendTrigger(Component a, Component b, string phase)
        {
            string suffix = a is Collider2D ? "2D" : "";
            foreach (var m in a.gameObject.GetComponents<MonoBehaviour>()) Send(m, "OnTrigger" + phase + suffix, b);
            foreach (var m in b.gameObject.GetComponents<MonoBehaviour>()) Send(m, "OnTrigger" + phase + suffix, a);
        }
    }
}
