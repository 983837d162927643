/*
 * Sprite animation driven by a table of named AnimationState entries. GoToState finds a state by
 * name, caches its frames and frame time, handles its sounds and raises OnStateEnter.
 * UpdateAnimation plays any per-frame sound, then wraps within the state or moves to the state's
 * nextStateID after its last frame. Init (via Restart) must run before UpdateAnimation so the
 * cached frames and frame time exist; actions such as Action_GoToAnimationState call GoToState
 * from outside.
 */
using UnityEngine;

public class StatesSpriteAnimation : AbstractSpriteAnimation {

	/// <summary>
	/// Receives the entered state's name and the frame it starts on.
	/// </summary>
	public delegate void OnStateEnterCallback(string stateID, int frame);
	public event OnStateEnterCallback OnStateEnter;

	public SpriteRenderer spriteRenderer;
	public float frameTime;

	public string initialState;

	public AnimationState[] states;

	/// <summary>
	/// Cached from the current state by GoToState and Restart so each frame step avoids re-reading
	/// the table.
	/// </summary>
	private Sprite[] selectedFrames;
	private float	 currentFrameTime;

	private float     	currentTimer;
	private int       	currentFrameIndex;
	private int 		currentStateIndex;



	public override void Init()
	{
		Restart();
	}

	/// <summary>
	/// GoToState does not reset currentTimer, so Restart does it here; if initialState matches no
	/// entry, these lines fall back to whatever currentStateIndex already holds (0 on first run).
	/// </summary>
	public override void Restart()
	{
		GoToState(initialState);
		currentTimer = 0;
		selectedFrames = states[currentStateIndex].frames;
		spriteRenderer.sprite = selectedFrames[0];
		currentFrameTime = states[currentStateIndex].frameTime;
	}


    /// <summary>
    /// Linear search by name; the first match wins, and an unknown name changes nothing and raises
    /// no event.
    /// </summary>
    public void GoToState(string state, int frame){
		for (int i = 0; i < states.Length; i++){
			if (state == states[i].state){

				// The incoming state's stopPreviousSFX flag silences the outgoing state's sound,
				// which is why it runs before currentStateIndex changes; re-entering the same
				// state stops and replays its own sound.
				if (states[i].stopPreviousSFX){
					states[currentStateIndex].StopSFX();
				}

				currentStateIndex = i;
				selectedFrames = states[currentStateIndex].frames;
                // The frame must be valid for the new state's frame array.
                currentFrameIndex = frame;
				currentFrameTime = states[currentStateIndex].frameTime;

				states[currentStateIndex].PlaySFX();

				if (OnStateEnter != null){
					OnStateEnter(state, frame);
				}

				break;
			}
		}
	}

    public void GoToState(string state)
    {
        GoToState(state, 0);
    }

    /// <summary>
    /// Keeps the frame position across states; switching at frame 5 starts the new state at frame
    /// 5, so the target needs at least 6 frames.
    /// </summary>
    public void GoToStateOnCurrentFrame(string state)
    {
        GoToState(state, currentFrameIndex);
    }

	public override void UpdateAnimation (float deltaTime)
	{
		currentTimer += deltaTime;

		if (currentTimer >= currentFrameTime){

            // The sound belongs to the frame just finishing, looked up before the index advances.
            AudioFX fx = states[currentStateIndex].GetAudioFXByFrame(currentFrameIndex);
            
			if (fx != null)
            {
                // Each per-frame sound gets a random pitch between 0.5 and 1.5.
                float pitch = Random.Range(0.5f, 1.5f);
                AudioController.instance.PlayFX(fx, false, false, fx.volume, pitch);
			}

			currentTimer = 0;
			// After the last frame, a state with nextStateID enters that state at frame 0;
			// otherwise the index wraps. With 4 frames and a next state, frame 3 ends by showing
			// frame 0 of the next state.
			if (!string.IsNullOrEmpty(states[currentStateIndex].nextStateID) && currentFrameIndex >= selectedFrames.Length - 1 ){
				GoToState(states[currentStateIndex].nextStateID);
			}
			else
				currentFrameIndex  = currentFrameIndex >= selectedFrames.Length - 1 ? 0 : ++currentFrameIndex;
			// Runs after either branch, so a newly entered state's frame appears in the same step.
			spriteRenderer.sprite = selectedFrames[currentFrameIndex];
		}
	}

    public override void GoToFrame(int dstFrame)
    {
        currentFrameIndex = dstFrame;
        spriteRenderer.sprite = selectedFrames[currentFrameIndex];
    }

	public bool IsState(string state)
	{
		// Compares against the current entry's name only.
		return state == states[currentStateIndex].state;
	}


	public void StopCurrentStateSFX()
	{
		states[currentStateIndex].StopSFX();
	}

	public void PlayCurrentStateSFX()
	{
		states[currentStateIndex].PlaySFX();
	}
}
