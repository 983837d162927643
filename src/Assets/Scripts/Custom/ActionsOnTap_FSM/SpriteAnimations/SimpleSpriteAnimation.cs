/*
 * Loops a fixed sprite array on a SpriteRenderer, showing the next frame each time accumulated
 * time reaches frameTime. Init picks the start index, random when randomStart is set, but does not
 * assign a sprite; Restart rewinds to frame 0 and shows it.
 */
using UnityEngine;

public class SimpleSpriteAnimation : AbstractSpriteAnimation {

	public SpriteRenderer spriteRenderer;
	public float frameTime;

	public Sprite[] frames;

	public bool randomStart;

	private float currentTimer;
	private int currentFrameIndex;

	public CustomAction actionAfterCycle;



	void Start()
	{
		Init();
	}
		
	public override void Init()
	{
		currentTimer = 0;
		currentFrameIndex = 0;

		if (randomStart){
			// The integer overload of Random.Range excludes the maximum, so the index falls in
			// 0..frames.Length-1.
			currentFrameIndex = Random.Range(0,frames.Length);
		}
	}

	public override void Restart()
	{
		currentTimer = 0;
		currentFrameIndex = 0;
		spriteRenderer.sprite = frames[currentFrameIndex];
	}


	public override void UpdateAnimation (float deltaTime)
	{
		currentTimer += deltaTime;

		if (currentTimer >= frameTime){
			// The timer resets to zero instead of subtracting frameTime, so any overshoot is
			// dropped.
			currentTimer = 0;

			// Wraps after the last frame; with 4 frames, index 3 becomes 0 and any lower index
			// increments.
			currentFrameIndex  = currentFrameIndex >= frames.Length - 1 ? 0 : ++currentFrameIndex;

			spriteRenderer.sprite = frames[currentFrameIndex];
	}
	}

    public override void GoToFrame(int dstFrame)
    {
        currentFrameIndex = dstFrame;
        spriteRenderer.sprite = frames[currentFrameIndex];
    }
}
