// Stand-in for Unity audio (AudioSource, AudioClip, AudioMixer, AudioMixerGroup, AudioMixerSnapshot): no sound, only the playing state.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] float m_Length = 1;
        public float length => m_Length;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] AudioMixerGroup m_Output;
        [SerializeField] float m_Volume = 1, m_Pitch = 1;
        [SerializeField] bool m_Loop, m_PlayOnAwake = true;
        [SerializeField] int m_Priority = 128;
        bool playing, paused;
        float startedAt, pausedAt;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public AudioMixerGroup outputAudioMixerGroup { get => m_Output; set => m_Output = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }
        public int priority { get => m_Priority; set => m_Priority = value; }

        float Elapsed => ((paused ? pausedAt : Time.unscaledTime) - startedAt) * m_Pitch;
        public bool isPlaying => playing && !paused && isOn && m_Clip != null && (m_Loop || Elapsed < m_Clip.length);

        public void Play() { if (!isOn) return; playing = true; paused = false; startedAt = Time.unscaledTime; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Time.unscaledTime; } }
        public void UnPause() { if (paused) { paused = false; startedAt += Time.unscaledTime - pausedAt; } }
        /// <summary>
        /// Does nothing here; Unity plays the clip once alongside the source's current sound, at
        /// the scaled volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }

        internal override void Enabled() { if (m_PlayOnAwake && m_Clip != null) Play(); }
        internal override void Disabled() => Stop();
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, AudioMixerSnapshot> snapshots = new Dictionary<string, AudioMixerSnapshot>();
        internal static AudioMixer shared;
        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        public AudioMixerSnapshot FindSnapshot(string name)
        {
            // An unknown name creates and caches a new snapshot here, whereas Unity returns null.
            if (!snapshots.TryGetValue(name, out var s)) snapshots[name] = s = new AudioMixerSnapshot { name = name, m_Mixer = this };
            return s;
        }
    }

    public class AudioMixerGroup : Object { }

    public class AudioMixerSnapshot : Object
    {
        [SerializeField] internal AudioMixer m_Mixer;
        public AudioMixer audioMixer => m_Mixer ??= AudioMixer.shared ??= new AudioMixer { name = "Mixer" };
        /// <summary>
        /// Switches at once and ignores timeToReach; Unity blends toward the snapshot over that
        /// many seconds.
        /// </summary>
        public void TransitionTo(float timeToReach) => audioMixer.currentSnapshot = this;
    }
}
