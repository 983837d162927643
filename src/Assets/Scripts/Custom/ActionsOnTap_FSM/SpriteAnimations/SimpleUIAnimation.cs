/*
 * Loops a sprite array on a UI Image with the same timing as SimpleSpriteAnimation. It does not
 * derive from AbstractSpriteAnimation, so callers use its methods directly.
 */
using UnityEngine;

public class SimpleUIAnimation : MonoBehaviour {

	public UnityEngine.UI.Image image;
	public Sprite[] 	frames;
	public float 		frameTime;
	public bool 		randomStart;

	private float 		currentTimer;
	private int 		currentFrameIndex;


	void Start()
	{
		Init();
	}
		
	public void Init()
	{
		currentTimer = 0;
		currentFrameIndex = 0;

		// Integer Random.Range excludes the maximum, giving a start index from 0 to
		// frames.Length-1.
		if (randomStart){
			currentFrameIndex = Random.Range(0,frames.Length);
		}
	}

	public void Restart()
	{
		currentTimer = 0;
		currentFrameIndex = 0;
		image.sprite = frames[currentFrameIndex];
	}

	public void UpdateAnimation (float deltaTime)
	{
		currentTimer += deltaTime;

		if (currentTimer >= frameTime)
		{
			currentTimer = 0;
			// Wraps to 0 after the last frame; the timer reset drops any time beyond frameTime.
			currentFrameIndex  = currentFrameIndex >= frames.Length - 1 ? 0 : ++currentFrameIndex;

			image.sprite = frames[currentFrameIndex];
		}
	}
}
