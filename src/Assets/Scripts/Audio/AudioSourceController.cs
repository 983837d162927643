/*
 * Wraps one AudioSource with pause tracking and a per-frame volume fade. Setup loads a clip and
 * remembers its volume as the target for FadeIn, and Play, Stop, Pause and Resume drive the source
 * directly. FadeIn, FadeOut and Fade only record a start and end volume. Update then interpolates
 * between them on unscaled time and runs the stored callback when a fade completes.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioSourceController : MonoBehaviour
{
    public AudioSource audioSource;

    /// <summary>
    /// Volume given at Setup. FadeIn always ramps back to this value.
    /// </summary>
    private float volume;

    private bool paused;
    private bool permanent;

    private bool fading;
    private float srcVolume;
    private float dstVolume;
    private float fadeTime;
    private float timer;

    private System.Action actionAfterFadeOut;
    
    public bool IsPlaying()
    {
        bool isPlaying = false;
        // A source counts as busy while it has a clip and is playing or paused. Stop clears the
        // clip, which frees it.
        if (audioSource.clip != null)
            isPlaying = audioSource.isPlaying || paused;

        return isPlaying;
    }

    public void Setup(AudioClip clip, bool loop, float volume, float pitch, bool permanent, AudioMixerGroup audioMixerGroup)
    {
        this.volume = volume;

        audioSource.Stop();
        audioSource.clip = clip;
        audioSource.loop = loop;
        audioSource.volume = volume;
        audioSource.pitch = pitch;
        audioSource.outputAudioMixerGroup = audioMixerGroup;
        this.permanent = permanent;

        paused = false;
    }

    public void Play(float volume, float pitch)
    {
        paused = false;
        audioSource.volume = volume;
        audioSource.pitch = pitch;
        audioSource.priority = 10;
        audioSource.Play();
    }

    public void Stop()
    {
        paused = false;
        audioSource.Stop();
        audioSource.clip = null;
        fading = false;
    }

    public void FadeIn(float fadeTime)
    {
        // Clearing the callback keeps an interrupted fade-out's Stop or Pause from running at the
        // end of this new fade, since both share the same fields.
        actionAfterFadeOut = null;
        paused = false;
        fading = true;
        this.fadeTime = fadeTime;

        srcVolume = audioSource.volume;
        dstVolume = volume;

        timer = 0f;
    }

    public void FadeOut(float fadeTime, System.Action actionAfterFadeOut)
    {
        paused = false;
        this.actionAfterFadeOut = actionAfterFadeOut;
        fading = true;
        this.fadeTime = fadeTime;

        srcVolume = audioSource.volume;
        dstVolume = 0f;

        timer = 0f;
    }

    public void Fade(float fadeTime, float dstVolume)
    {
        actionAfterFadeOut = null;
        paused = false;
        fading = true;
        this.fadeTime = fadeTime;

        srcVolume = audioSource.volume;
        this.dstVolume = dstVolume;

        timer = 0f;
    }

    public void Pause()
    {
        paused = true;
        audioSource.Pause();
    }
    
    public void Resume()
    {
        paused = false;
        audioSource.UnPause();
    }

    public bool IsPermanent()
    {
        return permanent;
    }

    void Update()
    {
        if(fading)
        {
            // The ratio is taken before the timer advances, so the first frame applies srcVolume
            // and completion comes on the first frame whose ratio reaches 1. With fadeTime 0.5 and
            // 0.1 s frames, the ratios run 0, 0.2 … 1.0 over six frames.
            float fadeRatio = timer/fadeTime;
            // Unscaled time keeps fades running while Time.timeScale is 0.
            timer += Time.unscaledDeltaTime;
            audioSource.volume = Mathf.Lerp(srcVolume, dstVolume, fadeRatio);

            if(fadeRatio >= 1f)
            {
                fading = false;
                if (actionAfterFadeOut != null)
                    actionAfterFadeOut();
            }
        }
    }
}
