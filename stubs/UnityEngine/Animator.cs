// Stand-in for UnityEngine.Animator: a plain state table (AnimatorController) with lengths, triggers, end events and StateMachineBehaviours.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unity also has an AnimatePhysics mode; this stub has only Normal and UnscaledTime.
    /// </summary>
    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    public class RuntimeAnimatorController : Object { }

    public class AnimatorController : RuntimeAnimatorController
    {
        internal class StateDef
        {
            internal string name, next;
            internal int hash;
            internal float length;
            internal string[] endEvents;
            internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        }

        internal readonly List<StateDef> states = new List<StateDef>();
        internal readonly List<(int trigger, string to, string from)> transitions = new List<(int, string, string)>();

        public AnimatorController State(string name, float length, string next = null, params string[] endEvents)
        {
            states.Add(new StateDef { name = name, hash = Animator.StringToHash(name), length = length, next = next, endEvents = endEvents });
            return this;
        }

        public AnimatorController Trigger(string trigger, string to, string from = null)
        {
            Get(to);
            if (from != null) Get(from);
            transitions.Add((Animator.StringToHash(trigger), to, from));
            return this;
        }

        public AnimatorController Behaviour(string state, StateMachineBehaviour b)
        {
            Get(state).behaviours.Add(b);
            return this;
        }

        internal StateDef Get(string name) => states.Find(s => s.name == name) ?? throw new ArgumentException("AnimatorController has no state " + name);
        internal StateDef Get(int hash) => states.Find(s => s.hash == hash || Animator.StringToHash("Base Layer." + s.name) == hash);
    }

    /// <summary>
    /// Carries only the short name hash and normalized time, whereas Unity's struct also exposes
    /// the full path hash, length, loop state and more.
    /// </summary>
    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// Only OnStateEnter exists here; Unity's StateMachineBehaviour also has update, exit, move
        /// and IK callbacks.
        /// </summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        [SerializeField] AnimatorUpdateMode m_UpdateMode;
        AnimatorController.StateDef state;
        float time;
        bool ended;
        readonly HashSet<int> triggers = new HashSet<int>();
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        public AnimatorUpdateMode updateMode { get => m_UpdateMode; set => m_UpdateMode = value; }
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set { m_Controller = value; state = null; time = 0; triggers.Clear(); }
        }
        AnimatorController Table => m_Controller as AnimatorController;
        AnimatorController.StateDef Current => state ?? (Table != null && Table.states.Count > 0 ? Table.states[0] : null);

        internal override void Disabled() { state = null; time = 0; triggers.Clear(); }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? crc >> 1 ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) => triggers.Add(id);
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => parameters[id] = value;

        public void Rebind() { state = null; time = 0; ended = false; triggers.Clear(); }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            var s = Table?.Get(stateNameHash);
            if (s == null) { Debug.LogWarning("Animator.GotoState: State could not be found"); return; }
            bool keep = float.IsNegativeInfinity(normalizedTime);
            if (s != state || !keep) Enter(s);
            if (!keep) { time = normalizedTime * s.length; ended = normalizedTime >= 1; }
        }

        /// <summary>
        /// layerIndex is ignored because this stub has a single layer, unlike Unity's multiple
        /// layers.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var s = Current;
            if (s == null) return default;
            return new AnimatorStateInfo
            {
                shortNameHash = s.hash,
                normalizedTime = s != state ? 0 : s.length > 0 ? time / s.length : 1
            };
        }

        void Enter(AnimatorController.StateDef s)
        {
            state = s; time = 0; ended = false;
            var enter = GetCurrentAnimatorStateInfo(0);
            foreach (var b in s.behaviours) Engine.Guard(() => b.OnStateEnter(this, enter, 0));
        }

        internal void Advance(float dt)
        {
            var table = Table;
            if (table == null || table.states.Count == 0) return;
            if (state == null) Enter(table.states[0]);
            time += dt;
            for (int guard = 0; guard < 16 && isOn && state != null; guard++)
            {
                var t = table.transitions.Find(x => triggers.Contains(x.trigger) && (x.from == null || x.from == state.name));
                if (t.to != null) { triggers.Remove(t.trigger); Enter(table.Get(t.to)); continue; }
                if (ended || time < state.length) break;
                ended = true;
                var s = state;
                // End events are sent by SendMessage when a state's length is reached, while Unity
                // fires animation events at the times set in each clip.
                foreach (var e in s.endEvents) gameObject.SendMessage(e);
                if (s.next == null || state != s) break;
                float over = time - s.length;
                Enter(table.Get(s.next));
                time = over;
            }
        }
    }
}
