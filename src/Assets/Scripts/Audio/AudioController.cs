/*
 * Plays sound effects and music through a fixed pool of AudioSourceController components, and
 * switches mixer snapshots between menu, gameplay, COPPA, between-scenes and muted states. A
 * request by AudioFXType looks up the AudioFX asset in audioDatabase, takes the first pool source
 * that is neither playing nor paused, binds the asset to it and plays it. When every source is
 * busy, the request is dropped without notice. Fades, stops and pause/resume go either through the
 * AudioFX asset, which remembers the source it was last bound to, or straight over the pool. The
 * scene-change methods record their snapshot in currentSnapshot even while muted, so
 * CheckVolumeConfig can return to it once the player unmutes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class AudioController : Singleton<AudioController>
{
    public PlayerConfigModule playerConfig;
    public AudioDatabase audioDatabase;

    public AudioMixerSnapshot snapshotMenu;
    public AudioMixerSnapshot snapshotGameplay;
    public AudioMixerSnapshot snapshotMuted;
    public AudioMixerSnapshot snapshotCOPPA;
    public AudioMixerSnapshot snapshotBetweenScenes;

    /// <summary>
    /// Last snapshot chosen by a GoTo method, kept while muted so BackToLastSnapshot can restore
    /// it. It is null until one of those methods runs.
    /// </summary>
    private AudioMixerSnapshot currentSnapshot;

    [Header("Audio Sources")]
    public AudioSource AS_BackgroundMusic;
    public AudioSourceController[] audioSourcesControllers;
    public AudioSource versusIn;
    /// <summary>
    /// Played directly with its own Setup and Play calls rather than being picked through
    /// GetFreeAudioSource.
    /// </summary>
    public AudioSourceController chargeBall;

    void Start()
    {
        // The mixer starts on the muted snapshot, so nothing is heard until a GoTo method or
        // CheckVolumeConfig moves to another snapshot.
        Mute();
    }

    public void PlayVersusIn()
    {
        AudioFX audioFX = audioDatabase.GetAudioFXByType(AudioFX.AudioFXType.FX_VERSUS_OUT);
        versusIn.PlayOneShot(audioFX.clip);
    }

    public void PlayChargeBall()
    {
        AudioFX audioFX = audioDatabase.GetAudioFXByType(AudioFX.AudioFXType.FX_RAY);
        // Stop clears the fading flag, so a fade-out started by StopChargeBall cannot keep
        // lowering the restarted sound's volume or stop it at the end.
        chargeBall.Stop();
        // The -1 pitch given here is replaced on the next line, because Play sets the asset's
        // pitch.
        chargeBall.Setup(audioFX.clip, false, audioFX.volume, -1f, false, audioFX.audioMixerGroup);
        chargeBall.Play(audioFX.volume, audioFX.pitch);
    }

    public void StopChargeBall()
    {
        // Fades over half a second, then Stop clears the clip so the source is free again.
        chargeBall.FadeOut(0.5f, chargeBall.Stop);
    }

    public void PlayFX(AudioFX.AudioFXType fxType, bool onlyOneInstance = false, bool loop = false, bool fadeIn = false)
    {
        // With fadeIn, FadeIn starts the sound if needed and ramps it over one second. Otherwise,
        // -1 for volume and pitch makes AudioFX.Play fall back to the asset's own values.
        if (fadeIn)
            FadeIn(fxType, 1f, onlyOneInstance, loop);
        else
            PlayFX(fxType, onlyOneInstance, loop, -1f, -1f);
    }

    public void PlayFX(AudioFX.AudioFXType fxType, bool onlyOneInstance, bool loop, float volume, float pitch)
    {
        // This check only decides whether to play at all. The AudioFX overload looks up a free
        // source again before binding.
        AudioSourceController audioSourceController = GetFreeAudioSource();

        if (audioSourceController != null)
        {
            AudioFX audioFX = audioDatabase.GetAudioFXByType(fxType);
            PlayFX(audioFX, onlyOneInstance, loop, volume, pitch);
        }
    }
    
    public void PlayFX(AudioFX.AudioFXType fxType)
    {
        PlayFX(fxType, false);
    }

    public void PlayFX(AudioFX.AudioFXType fxType, bool onlyOneInstance)
    {
        PlayFX(fxType, onlyOneInstance, false);
    }

    public void PlayFX(AudioFX audioFX, bool onlyOneInstance, bool loop)
    {
        PlayFX(audioFX, onlyOneInstance, loop, audioFX.volume, audioFX.pitch);
    }

    /// <summary>
    /// onlyOneInstance asks the asset's bound source, which is always the one most recently started
    /// from this asset, so it only prevents overlap with that latest instance.
    /// </summary>
    public void PlayFX(AudioFX audioFX, bool onlyOneInstance, bool loop, float volume, float pitch)
    {
        //Check if there is already an instance playing. If it is, skip
        if (onlyOneInstance && audioFX.IsPlaying())
            return;
        
        AudioSourceController audioSourceController = GetFreeAudioSource();

        if (audioSourceController != null)
        {
            // Setup rebinds the asset to this source, so later StopFX, Fade or FadeOut calls for
            // this type act on the newest instance only.
            audioFX.Setup(audioSourceController, loop);
            audioFX.Play(volume, pitch);
        }
    }

    IEnumerator ActionAfterFrame(System.Action action)
    {
        yield return null;
        action.Invoke();
    }

    public void FadeIn(AudioFX.AudioFXType fxType, float fadeTime, bool onlyOneInstance, bool loop)
    {
        AudioFX audioFX = audioDatabase.GetAudioFXByType(fxType);

        // PlayFX(fxType, onlyOneInstance, loop) resolves to the overload with fadeIn false, so
        // this does not call back into FadeIn.
        if (!audioFX.IsPlaying())
        {
            PlayFX(fxType, onlyOneInstance, loop);
        }

        audioFX.FadeIn(fadeTime);
    }

    public void FadeOut(AudioFX.AudioFXType fxType, float fadeTime, bool onlyOneInstance)
    {
        AudioFX audioFX = audioDatabase.GetAudioFXByType(fxType);
        // After the fade, StopFX looks the asset up again and stops whichever source it is bound
        // to at that moment, which also clears the binding.
        audioFX.FadeOut(fadeTime, delegate
        {
            StopFX(fxType);
        });
    }

    public void Fade(AudioFX.AudioFXType fxType, float fadeTime, float dstVolume)
    {
        AudioFX audioFX = audioDatabase.GetAudioFXByType(fxType);
        audioFX.Fade(fadeTime, dstVolume);
    }

    public void StopFX(AudioFX.AudioFXType fxType)
    {
        AudioFX audioFX = audioDatabase.GetAudioFXByType(fxType);
        if(audioFX!=null)
            StopFX(audioFX);
    }

    public void StopFX(AudioFX audioFX)
    {
        audioFX.Stop();
    }

    public void MuteSounds()
    {
        // Fades every busy source, permanent ones included, over 0.25 s and then pauses it. Paused
        // sources still count as playing, so GetFreeAudioSource won't hand them out and ResumeAll
        // can bring them back.
        for(int i=0; i<audioSourcesControllers.Length; i++)
        {
            if(audioSourcesControllers[i].IsPlaying())
                audioSourcesControllers[i].FadeOut(0.25f, audioSourcesControllers[i].Pause);
        }
    }

    public void FadeOutAll()
    {
        // Same pattern as MuteSounds, but over 0.5 s and skipping permanent sources.
        for (int i = 0; i < audioSourcesControllers.Length; i++)
        {
            if (audioSourcesControllers[i].IsPlaying() && !audioSourcesControllers[i].IsPermanent())
                audioSourcesControllers[i].FadeOut(0.5f, audioSourcesControllers[i].Pause);
        }
    }

    public void StopAll()
    {
        for(int i=0; i<audioSourcesControllers.Length; i++)
        {
            // Stop clears each clip after the fade, which frees the source for new sounds, unlike
            // the Pause used by FadeOutAll.
            if(audioSourcesControllers[i].IsPlaying() && !audioSourcesControllers[i].IsPermanent())
                audioSourcesControllers[i].FadeOut(0.25f, audioSourcesControllers[i].Stop);
        }
    }

    public void ResumeAll()
    {
        for(int i=0; i<audioSourcesControllers.Length; i++)
        {
            // IsPlaying is also true for paused sources, so this picks up those paused by
            // MuteSounds or FadeOutAll. FadeIn then ramps from the faded volume back to the volume
            // given at Setup.
            if(audioSourcesControllers[i].IsPlaying() && !audioSourcesControllers[i].IsPermanent())
            {
                audioSourcesControllers[i].Resume();
                audioSourcesControllers[i].FadeIn(0.5f);
            }
        }
    }

    private AudioSourceController GetFreeAudioSource()
    {
        AudioSourceController audioSourceControllerToUse = null;
        // Returns the first source in array order that has no clip or is neither playing nor
        // paused, or null when all are busy.
        for(int i=0; i<audioSourcesControllers.Length; i++)
        {
            if(!audioSourcesControllers[i].IsPlaying())
            {
                audioSourceControllerToUse = audioSourcesControllers[i];
                break;
            }
        }

        return audioSourceControllerToUse;
    }

    #region SNAPSHOTS

    public void GoToMainMenu()
    {
        // The music is swapped with one-second fades, and the menu track is set to loop.
        FadeOut(AudioFX.AudioFXType.MUSIC_GAMEPLAY, 1f, false);
        FadeIn(AudioFX.AudioFXType.MUSIC_MENU, 1f, false, true);

        currentSnapshot = snapshotMenu;

        // While muted, only currentSnapshot is recorded and the mixer stays on the muted snapshot.
        if (!playerConfig.muted)
            snapshotMenu.TransitionTo(0.5f);
    }

    public void GoToGameplay()
    {
        FadeOut(AudioFX.AudioFXType.MUSIC_MENU, 0.5f, false);

        currentSnapshot = snapshotGameplay;

        if (!playerConfig.muted)
            snapshotGameplay.TransitionTo(0.5f);
    }

    public void GoToCOPPA()
    {
        currentSnapshot = snapshotCOPPA;

        if (!playerConfig.muted)
            snapshotCOPPA.TransitionTo(0.5f);
    }

    public void GoToBetweenScenes()
    {
        Singleton<AudioController>.instance.FadeOut(AudioFX.AudioFXType.MUSIC_MENU, 0.25f, false);
        Singleton<AudioController>.instance.FadeOut(AudioFX.AudioFXType.MUSIC_GAMEPLAY, 0.25f, false);

        currentSnapshot = snapshotBetweenScenes;

        if(!playerConfig.muted)
            snapshotBetweenScenes.TransitionTo(0.5f);
    }

    public void Mute()
    {
        snapshotMuted.TransitionTo(0.25f);
    }

    public void BackToLastSnapshot()
    {
        // Does nothing before any GoTo method has chosen a snapshot, leaving the mixer where it
        // is.
        if(currentSnapshot != null)
        {
            currentSnapshot.TransitionTo(0.25f);
        }
    }

    public void CheckVolumeConfig()
    {
        // Applies the player's mute setting: when muted it moves to snapshotMuted, otherwise it
        // goes back to the recorded snapshot.
        if(playerConfig.muted)
            Mute();
        else
            BackToLastSnapshot();
    }
    #endregion



}
