/*
 * Plays the coin pickup effect; systems already playing are not restarted, but the coin sound
 * plays every time.
 */
using UnityEngine;

public class CoinCollectedFX : MonoBehaviour
{
	public ParticleSystem[] particlesSystems;

	public void Play()
	{
		for (int i = 0; i < this.particlesSystems.Length; i++)
		{
			if (!this.particlesSystems[i].isPlaying)
			{
				this.particlesSystems[i].Play();
			}
		}
		Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_COIN_GAMEPLAY);
	}
}
