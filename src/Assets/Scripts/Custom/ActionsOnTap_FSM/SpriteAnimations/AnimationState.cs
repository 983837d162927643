/*
 * Serializable description of one named animation state: its frames, per-frame duration, optional
 * follow-up state, a looping or one-shot state sound and sounds tied to particular frames.
 * StatesSpriteAnimation holds an array of these, calls PlaySFX and StopSFX as states change, and
 * asks GetAudioFXByFrame for a sound on each frame step.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimationState {

    [Serializable]
    public struct SFXByFrame{
        public AudioFX audioFX;
        public int frame;
    }

    public string state;
	public float frameTime;
	public string nextStateID;
	public Sprite[] frames;
	public AudioFX sfx;
	public SFXByFrame[] audioEffectsByFrame;
	public bool audioLooped;
	public bool stopPreviousSFX;

	public void StopSFX(){
		if (sfx != null){
			AudioController.instance.StopFX(sfx);
		}
	}


	public void PlaySFX(){

		// The state sound plays only while DeltaTimeController is enabled; otherwise entering the
		// state is silent.
		if (sfx != null && DeltaTimeController.instance.enabled == true){
            AudioController.instance.PlayFX(sfx, true, audioLooped);
		}
	}

    public AudioFX GetAudioFXByFrame(int frame)
    {
        AudioFX audioFX = null;

        // Returns the first entry whose frame matches, so a later entry for the same frame is
        // ignored; null means that frame has no sound.
        for (int i = 0; i < audioEffectsByFrame.Length; i++)
        {
            if (audioEffectsByFrame[i].frame == frame)
            {
                audioFX = audioEffectsByFrame[i].audioFX;
                break;
            }
        }

        return audioFX;
    }
}
