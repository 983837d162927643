/*
 * Holds the list of AudioFX assets and finds one by type with a linear scan.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="Neon Soccer/Audio/Audio Database")]
public class AudioDatabase : ScriptableObject
{
    public AudioFX[] audioEffects;

    public AudioFX GetAudioFXByType(AudioFX.AudioFXType fxType)
    {
        AudioFX fxTypeToReturn = null;
        // The loop does not stop at a match, so with duplicate types the last one wins. It returns
        // null when nothing matches.
        for(int i=0; i<audioEffects.Length; i++)
        {
            if(fxType == audioEffects[i].fxType)
            {
                fxTypeToReturn = audioEffects[i];
            }
        }

        return fxTypeToReturn;
    }
}
