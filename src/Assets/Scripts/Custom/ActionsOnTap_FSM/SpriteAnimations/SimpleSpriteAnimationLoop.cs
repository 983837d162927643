/*
 * Plays an intro sprite sequence once, then switches to a second sequence and loops it. The
 * looping flag makes the switch happen a single time; Init rewinds to the intro and shows its
 * first frame.
 */
using UnityEngine;

public class SimpleSpriteAnimationLoop : AbstractSpriteAnimation {

	public SpriteRenderer spriteRenderer;
	public float frameTime;

	public Sprite[] initialFrames;
	public Sprite[] framesLoop;
	private Sprite[] currentFrames;

	private bool looping;

	private float currentTimer;
	private int currentFrameIndex;


	// Use this for initialization
	void Start()
	{
		Init();	
	}
		
	public override void Init()
	{
		currentFrames = initialFrames;
		currentTimer = 0;
		currentFrameIndex = 0;
		looping = false;
		spriteRenderer.sprite = initialFrames[0];
	}


	public override void UpdateAnimation (float deltaTime)
	{
		currentTimer += deltaTime;

		if (currentTimer >= frameTime)
		{
			currentTimer = 0;

			currentFrameIndex++;

			// On the first run past the intro, swap arrays and start at index 0; with 3 intro
			// frames the shown indices go 0, 1, 2, then loop frame 0.
			if (currentFrameIndex >= currentFrames.Length && !looping){
				looping = true;
				currentFrameIndex = 0;
				currentFrames = framesLoop;
			}

			// From here on only the loop sequence wraps back to its own start.
			if (currentFrameIndex >= currentFrames.Length){
				currentFrameIndex = 0;
			}

			spriteRenderer.sprite = currentFrames[currentFrameIndex];
		}
	}

	public override void Restart ()
	{
		
	}

    /// <summary>
    /// Indexes whichever sequence is active, so the valid range depends on whether the loop has
    /// started.
    /// </summary>
    public override void GoToFrame(int dstFrame)
    {
        currentFrameIndex = dstFrame;
        spriteRenderer.sprite = currentFrames[currentFrameIndex];
    }
}
