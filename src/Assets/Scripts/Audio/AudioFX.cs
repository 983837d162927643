/*
 * Describes one sound as an asset: its type, clip, mixer group, default volume and pitch, and the
 * permanent flag that FadeOutAll, StopAll and ResumeAll skip. At runtime the asset also remembers
 * the AudioSourceController it was last bound to by Setup, and its play, fade and stop methods act
 * on that source. Stop clears the binding. Since every caller looking up the same type gets this
 * one asset, that binding is shared by all of them.
 */
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu(menuName ="Neon Soccer/Audio/Audio FX")]
public class AudioFX : ScriptableObject
{
    /// <summary>
    /// Unity serializes enum fields by their integer value, and several members here have explicit
    /// numbers, so changing or reordering values changes what existing assets refer to.
    /// </summary>
    public enum AudioFXType
    {
        NONE = -1,
        MUSIC_MENU,
        FX_PASS_SCREEN,
        FX_DAILY_REWARD_AVAILABLE = 3,
        FX_OPEN_POPUP,
        FX_OPEN_PURCHASE_POPUP,
        FX_MACHINE_CHIRP,
        FX_COINS_COLLECTED,
        FX_PURCHASE_SUCCESS,
        FX_OPEN_BOOSTER,
        FX_BUTTON_CLICK,
        FX_NEON,
        FX_SPOTLIGHT,
        FX_STADIUM_AMBIENCE,
        FX_CROWD,
        FX_WHISTLE,
        FX_RAY,
        FX_BACKGROUND_GAMEPLAY_MUSIC = 18,
        FX_JUMP,
        FX_VERSUS_IN,
        FX_VERSUS_OUT,
        FX_VERSUS_BALL_RAYS,
        FX_FAILED_CLICK,
        FX_SUCCESSFULL_CLASH,
        FX_FALL,
        FX_GOAL,
        FX_BALL_KICK,
        FX_BALL_ROLL,
        MUSIC_GAMEPLAY,
        FX_WHOOSH,
        FX_BALL_KICK_02,
        FX_TUUF_01,
        FX_FINGER_SNAP,
        FX_MATCH_WON,
        FX_COIN_GAMEPLAY,
        FX_CASH_MACHINE,
    }

    public AudioFXType fxType;

    public AudioClip clip;
    public AudioMixerGroup audioMixerGroup;

    public bool permanent;

    [Range(0f, 1f)]
    public float volume;

    [Range(0f, 3f)]
    public float pitch = 1f;

    /// <summary>
    /// Volume and pitch actually used by the current playback, after the fallback in Play.
    /// </summary>
    private float _volume;
    private float _pitch;

    private AudioSourceController audioSourceController;

    public void Setup(AudioSourceController audioSourceController, bool loop)
    {
        this.audioSourceController = audioSourceController;
        audioSourceController.Setup(clip, loop, volume, pitch, permanent, audioMixerGroup);
    }

    public void Play()
    {
        _volume = volume;
        _pitch = pitch;

        _Play();
    }

    public void Play(float newVolume, float newPitch)
    {
        // A value of 0 or below falls back to the asset default. For example, Play(-1, -1) on an
        // asset with volume 0.8 and pitch 1 plays at 0.8 and 1.
        _volume = newVolume > 0f ? newVolume : volume;
        _pitch = newPitch > 0f ? newPitch : pitch;

        _Play();
    }

    private void _Play()
    {
        audioSourceController.Play(_volume, _pitch);
    }

    public bool IsPlaying()
    {
        bool isPlaying = false;
        // An asset with no bound source reports false.
        if(audioSourceController != null)
            isPlaying = audioSourceController.IsPlaying();

        return isPlaying;
    }

    public void Stop()
    {
        if(audioSourceController != null)
        {
            audioSourceController.Stop();
            // Dropping the binding makes IsPlaying false and turns the guarded fade methods into
            // no-ops until Setup runs again.
            audioSourceController = null;
        }
    }

    public void FadeIn(float fadeTime)
    {
        audioSourceController.FadeIn(fadeTime);
    }

    public void FadeOut(float fadeTime)
    {
        // The source is stopped, and its clip cleared, once the volume reaches zero. The asset
        // itself keeps its binding.
        if(audioSourceController != null)
            audioSourceController.FadeOut(fadeTime, audioSourceController.Stop);
    }

    public void FadeOut(float fadeTime, System.Action actionAfterFade)
    {
        if(audioSourceController != null)
            audioSourceController.FadeOut(fadeTime, actionAfterFade);
    }

    public void Fade(float fadeTime, float dstVolume)
    {
        if (audioSourceController != null)
            audioSourceController.Fade(fadeTime, dstVolume);
    }
}
