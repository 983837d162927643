// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject and Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!(obj is null) && !obj.destroyed) Engine.destroyQueue.Add((obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g is null || g.sceneData == null) return;
            if (g.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            g.SetScene(SceneManager.Ddol());
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (var g in Engine.objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) return g;
                foreach (var c in g.components) if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                var copy = original is ScriptableObject ? ScriptableObject.Create(original.GetType()) : (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) { Engine.Send(copy, "Awake"); Engine.Send(copy, "OnEnable"); }
                return copy;
            }
            var scene = parent != null ? parent.gameObject.sceneData : Engine.DefaultScene();
            GameObject root;
            Engine.suppress++;
            try
            {
                root = CloneTree(src, scene, map);
                foreach (var kv in map) if (kv.Key is Component c) CopyFields(c, kv.Value, map, 0);
                root.name = src.name + "(Clone)";
                var t = root.transform;
                if (parent != null) { t.m_Parent = parent; parent.children.Add(t); }
                if (parent == null || worldStays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            }
            finally { Engine.suppress--; }
            Engine.Flush();
            return original is Component oc ? (Object)map[oc] : root;
        }

        static GameObject CloneTree(GameObject src, SceneData scene, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, scene) { m_Active = src.m_Active };
            map[src] = g;
            foreach (var c in src.components)
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = g;
                g.components.Add(n);
                if (n is Transform t) g.m_Transform = t;
                map[c] = n;
            }
            foreach (var child in src.transform.children)
            {
                var cg = CloneTree(child.gameObject, scene, map);
                cg.m_Transform.m_Parent = g.m_Transform;
                g.m_Transform.children.Add(cg.m_Transform);
            }
            return g;
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
        }

        internal static void InitSerialized(object o, int depth)
        {
            for (var t = o.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var ft = f.FieldType;
                    if (ft.IsValueType || typeof(Object).IsAssignableFrom(ft) || !IsSerialized(f) || f.GetValue(o) != null) continue;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (depth < 7)
                    {
                        var v = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                            ? Activator.CreateInstance(ft, true) : RuntimeHelpers.GetUninitializedObject(ft);
                        if (!(v is IList) && !(v is UnityEventBase)) InitSerialized(v, depth + 1);
                        f.SetValue(o, v);
                    }
                }
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType);

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false)
                && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case UnityEventBase e: return e.Clone(map);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(CloneValue(x, map, depth));
                    return list;
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
            if (depth > 10) return null;
            var n = t.IsValueType ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                n = Activator.CreateInstance(t, true);
            CopyFields(v, n, map, depth + 1);
            return n;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData sceneData;
        internal Transform m_Transform;
        internal bool m_Active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneData = Engine.DefaultScene();
            Engine.Register(this);
            AddComponent(typeof(Transform));
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, SceneData scene)
        {
            this.name = name;
            sceneData = scene;
            Engine.Register(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => sceneData != null && ActiveChain;
        internal bool ActiveChain => m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.ActiveChain);

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Sync(true);
        }

        internal void Sync(bool deep)
        {
            if (sceneData == null || destroyed) return;
            if (Engine.suppress > 0) { if (deep) Engine.Defer(this); else if (!Engine.pending.Contains(this)) Engine.pending.Add(this); return; }
            SyncSelf();
            if (deep) foreach (var c in m_Transform.children.ToArray()) c.gameObject.Sync(true);
        }

        internal void SyncSelf()
        {
            if (sceneData == null || destroyed) return;
            foreach (var c in components.ToArray()) if (c is Behaviour b) b.Sync();
        }

        internal void SetScene(SceneData scene)
        {
            bool wasLive = sceneData != null;
            sceneData = scene;
            if (!wasLive && scene != null) Engine.Register(this);
            if (wasLive && scene == null) Engine.objects.Remove(this);
            foreach (var c in m_Transform.children) c.gameObject.SetScene(scene);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Only the first type of each RequireComponent is added here, while Unity also adds
            // its second and third types.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type) && m_Transform != null)
            {
                if (m_Transform.GetType() == type || !typeof(RectTransform).IsAssignableFrom(type)) return m_Transform;
                var rt = (Transform)Activator.CreateInstance(type, true);
                rt.m_GameObject = this;
                rt.Take(m_Transform);
                components[components.IndexOf(m_Transform)] = rt;
                m_Transform.destroyed = true;
                m_Transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            InitSerialized(c, 0);
            c.m_GameObject = this;
            components.Add(c);
            if (c is Transform t) m_Transform = t;
            if (c is Behaviour) Sync(false);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t) l.Add(t); return l.ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<Component>();
            Gather(typeof(T), includeInactive, l);
            return l.ConvertAll(c => (T)(object)c).ToArray();
        }
        void Gather(Type type, bool includeInactive, List<Component> into)
        {
            if (!includeInactive && !ActiveChain) return;
            foreach (var c in components) if (type.IsInstanceOfType(c)) into.Add(c);
            foreach (var ch in m_Transform.children) ch.gameObject.Gather(type, includeInactive, into);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
                if (t.gameObject.ActiveChain && t.gameObject.GetComponent<T>() is T found && found != null) return found;
            return default;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour m && Engine.FindMethod(m.GetType(), methodName, -1) is MethodInfo mi)
                {
                    found = true;
                    Engine.Invoke(m, mi, value == null ? new object[0] : new[] { value });
                }
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        public override string name { get => m_GameObject?.name; set => m_GameObject.name = value; }
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, isOn;

        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; m_GameObject?.Sync(false); }
        }
        public bool isActiveAndEnabled => isOn;

        internal void Sync()
        {
            var g = m_GameObject;
            if (destroyed || g is null || g.sceneData == null || g.destroyed) return;
            if (!awoken && g.activeInHierarchy) { awoken = true; Awoken(); }
            bool on = !destroyed && m_Enabled && g.activeInHierarchy;
            if (on && !isOn) { isOn = true; Enabled(); }
            else if (!on && isOn) { isOn = false; Disabled(); }
            if (!g.activeInHierarchy && this is MonoBehaviour m) m.StopAllCoroutines();
        }

        internal void Shutdown()
        {
            if (isOn) { isOn = false; Disabled(); }
            if (this is MonoBehaviour m) m.StopAllCoroutines();
        }

        internal virtual void Awoken() { }
        internal virtual void Enabled() { }
        internal virtual void Disabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void Awoken() => Engine.Send(this, "Awake");
        internal override void Enabled() => Engine.Send(this, "OnEnable");
        internal override void Disabled() => Engine.Send(this, "OnDisable");

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject is null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.Start(this, routine);
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines) if (ReferenceEquals(c.owner, this)) c.Stop();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = Create(type);
            Engine.Send(o, "Awake");
            Engine.Send(o, "OnEnable");
            return o;
        }
        internal static ScriptableObject Create(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            InitSerialized(o, 0);
            return o;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal bool done;
        internal void Stop() => done = true;
    }
}
