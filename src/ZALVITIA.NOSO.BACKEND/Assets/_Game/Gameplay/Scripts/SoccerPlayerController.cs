/*
 * Animates the player sprite and ball as a set of named states. Init starts both animations and
 * the drag input, and Update does nothing until Init has run through StartGameplay. A failed
 * barrier collision starts a timed damage phase that makes the sprite blink and reports the hit to
 * the energy controller. Delta-time events pause and resume the drag input and the state sounds,
 * and whenever the player enters RUN or CHARGING the ball is moved to the player's frame.
 */
using UnityEngine;

public class SoccerPlayerController : MonoBehaviour
{
	public StatesSpriteAnimation spriteAnimationStates;

	public StatesSpriteAnimation ballAnimation;

	public DragObject dragController;

	public CameraShake cameraShake;

	public SpriteRenderer playerSpriteRenderer;

	public EnergyController energyController;

	public CoinCollectedFX coinCollectedFX;

	[Header("Damage fields")]
	public float damageTime;

	private float currentDamageTimer;

	private bool isPlayerDamaged;

	[Header("Blink fields")]
	public float blinkTime;

	private float currentBlinkTimer;

	private Color showColorBlink;

	private Color hideColorBlink;

	private Color nextColorBlink;

	private bool initialized;

	private const string STATE_RUN = "RUN";

	private const string STATE_UP_PASSED = "UP_PASSED";

	private const string STATE_DOWN_PASSED = "DOWN_PASSED";

	private const string STATE_DAMAGE = "DAMAGE";

	private const string STATE_CHARGING = "CHARGING";

	/// <summary>
	/// The ball animation and the player animation each use their own state names, so the two
	/// "CHARGING" constants refer to separate animations.
	/// </summary>
	private const string STATE_BALL_RUNNING = "RUNNING";

	private const string STATE_BALL_CHARGING = "CHARGING";

	private const string STATE_BALL_DISCHARGING = "DISCHARGING";

	/// <summary>
	/// These handlers are subscribed while the component is enabled and removed in OnDisable, which
	/// also removes the OnStateEnter handler that Init adds.
	/// </summary>
	private void OnEnable()
	{
		DeltaTimeController.OnEnableGameplayDeltaTime += this.OnEnableGameplayDeltaTime;
		DeltaTimeController.OnDisableGameplayDeltaTime += this.OnDisableGameplayDeltaTime;
	}

	private void OnDisable()
	{
		DeltaTimeController.OnEnableGameplayDeltaTime -= this.OnEnableGameplayDeltaTime;
		DeltaTimeController.OnDisableGameplayDeltaTime -= this.OnDisableGameplayDeltaTime;
		this.spriteAnimationStates.OnStateEnter -= this.OnStateEnterCallback;
	}

	private void OnEnableGameplayDeltaTime()
	{
		this.spriteAnimationStates.PlayCurrentStateSFX();
		this.dragController.Resume();
	}

	private void OnDisableGameplayDeltaTime()
	{
		this.spriteAnimationStates.StopCurrentStateSFX();
		this.dragController.Pause();
	}

	public void OnEnterClash()
	{
		this.spriteAnimationStates.StopCurrentStateSFX();
	}

	public void Init()
	{
		this.spriteAnimationStates.Init();
		this.ballAnimation.Init();
		this.dragController.Init(null);
		// Both blink colours are white, and the hide colour has alpha 0, so blinking only toggles
		// visibility and does not change the tint.
		this.showColorBlink = Color.white;
		this.hideColorBlink = Color.white;
		this.hideColorBlink.a = 0f;
		this.initialized = true;
		this.spriteAnimationStates.OnStateEnter += this.OnStateEnterCallback;
	}

	private void Update()
	{
		if (!this.initialized)
		{
			return;
		}
		float deltaTime = Singleton<DeltaTimeController>.instance.gameplayDeltaTime;
		this.spriteAnimationStates.UpdateAnimation(deltaTime);
		this.ballAnimation.UpdateAnimation(deltaTime);
		this.UpdateDamage(deltaTime);
		this.UpdateBlink(deltaTime);
	}

	/// <summary>
	/// After damageTime seconds of gameplay time the player returns to RUN and becomes fully
	/// visible, which also stops the blinking, because UpdateBlink runs only while isPlayerDamaged
	/// is true.
	/// </summary>
	private void UpdateDamage(float deltaTime)
	{
		if (this.isPlayerDamaged)
		{
			this.currentDamageTimer += deltaTime;
			if (this.currentDamageTimer >= this.damageTime)
			{
				this.currentDamageTimer = 0f;
				this.isPlayerDamaged = false;
				this.spriteAnimationStates.GoToStateOnCurrentFrame(STATE_RUN);
				this.playerSpriteRenderer.color = this.showColorBlink;
			}
		}
	}

	private void UpdateBlink(float deltaTime)
	{
		if (this.isPlayerDamaged)
		{
			this.currentBlinkTimer += deltaTime;
			if (this.currentBlinkTimer >= this.blinkTime)
			{
				this.playerSpriteRenderer.color = this.nextColorBlink;
				// The next colour is chosen from the alpha just applied, so the sprite alternates
				// every blinkTime seconds; for example, damageTime 1 and blinkTime 0.1 give about
				// ten toggles.
				this.nextColorBlink = ((this.playerSpriteRenderer.color.a == 0f) ? this.showColorBlink : this.hideColorBlink);
				this.currentBlinkTimer = 0f;
			}
		}
	}

	public void BarrierHit()
	{
		// ACROSS with passed set to false always takes the damage branch of BarrierCollision.
		this.BarrierCollision(Barrier.HolePosition.ACROSS, false);
	}

	public void BarrierCollision(Barrier.HolePosition type, bool passed)
	{
		// A pass through an UP or DOWN hole only plays the matching animation; any other
		// combination, including a pass through ACROSS, counts as damage.
		if (passed && type == Barrier.HolePosition.UP)
		{
			this.spriteAnimationStates.GoToState(STATE_UP_PASSED);
		}
		else if (passed && type == Barrier.HolePosition.DOWN)
		{
			this.spriteAnimationStates.GoToState(STATE_DOWN_PASSED);
		}
		else
		{
			this.isPlayerDamaged = true;
			// Switches to DAMAGE on the current frame, so the animation keeps its position instead
			// of starting over.
			this.spriteAnimationStates.GoToStateOnCurrentFrame(STATE_DAMAGE);
			this.energyController.ColliderHit();
		}
	}

	public void StartCharging()
	{
		this.ballAnimation.GoToStateOnCurrentFrame(STATE_BALL_CHARGING);
		this.spriteAnimationStates.GoToStateOnCurrentFrame(STATE_CHARGING);
	}

	public void StartGameplay()
	{
		this.Init();
	}

	/// <summary>
	/// Shows the DAMAGE state without setting isPlayerDamaged, so no damage timer or blinking
	/// starts.
	/// </summary>
	public void StartDischarging()
	{
		this.ballAnimation.GoToStateOnCurrentFrame(STATE_BALL_DISCHARGING);
		this.spriteAnimationStates.GoToStateOnCurrentFrame(STATE_DAMAGE);
	}

	public void StopCharging()
	{
		// If a pass animation is playing, the player keeps it, while the ball always returns to
		// running.
		if (!this.spriteAnimationStates.IsState(STATE_DOWN_PASSED) && !this.spriteAnimationStates.IsState(STATE_UP_PASSED))
		{
			this.spriteAnimationStates.GoToStateOnCurrentFrame(STATE_RUN);
		}
		this.ballAnimation.GoToStateOnCurrentFrame(STATE_BALL_RUNNING);
	}

	public void CoinCollected()
	{
		this.coinCollectedFX.Play();
	}

	public void OnStateEnterCallback(string stateID, int frame)
	{
		// Entering RUN or CHARGING moves the ball animation to the same frame as the player
		// animation, keeping the two in step.
		if (stateID == STATE_RUN || stateID == STATE_CHARGING)
		{
			this.ballAnimation.GoToFrame(frame);
		}
	}
}
