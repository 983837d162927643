/*
 * Plays the intro's sound effects through the audio controller, one public method per cue. Each
 * method plays its effect once, except the stadium crowd, which loops and fades in.
 */
using UnityEngine;

public class IntroAnimation : MonoBehaviour
{
    public void SFX_Neon()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_NEON, loop: false);
    }
    public void SFX_SpotLight()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_SPOTLIGHT, loop: false);
    }

    public void SFX_StadiumAmbianceFadeIn()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_CROWD, loop: true, fadeIn: true);
    }

    public void SFX_Whistle()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_WHISTLE, loop: false);
    }
    public void SFC_Whoosh()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_WHOOSH, loop: false);
    }

}
