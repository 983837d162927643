/*
 * Animates the gameplay background from a timeline. Each frame the background's scale follows the
 * timeline's expansion curve. Once the timeline passes its fade point, the stadium sprite fades
 * out over stadiumFadeTime of gameplay time. Setup captures the starting scale and colour only on
 * the first call, so Restart returns to those same values on every later setup.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
	public Transform trBackground;

	public SpriteRenderer spStadium;

	public float expansionScale;

	public float stadiumFadeTime;

	private GameplayTimeline timeline;

	private Vector3 initialScale;

	private Color stadiumColor;

	private float fadeTimer;

	private bool initialized;

	public void Setup(Tournament tournament, TournamentGameplayConfig tournamentGameplayConfig, GameplayTimeline timeline)
	{
		this.timeline = timeline;
		if (!this.initialized)
		{
			this.initialScale = this.trBackground.localScale;
			this.stadiumColor = this.spStadium.color;
			this.initialized = true;
		}
		this.Restart();
	}

	public void InitClash()
	{
		this.trBackground.gameObject.SetActive(false);
	}

	public void EndClash()
	{
		this.trBackground.gameObject.SetActive(true);
	}

	public void Restart()
	{
		this.fadeTimer = 0f;
		this.trBackground.localScale = this.initialScale;
		this.spStadium.color = this.stadiumColor;
	}

	private void Update()
	{
		float normalizedState = this.timeline.GetNormalizedState();
		float expansion = this.timeline.backgroundExpansionCurve.Evaluate(normalizedState);
		// A curve value of 0 keeps the initial scale and 1 multiplies it by expansionScale; with
		// expansionScale 1.5 and a curve value of 0.5, the factor is 1.25.
		this.trBackground.localScale = this.initialScale * (1f + (this.expansionScale - 1f) * expansion);
		if (normalizedState >= this.timeline.normalizedTimeToFadeStadium)
		{
			this.fadeTimer += Singleton<DeltaTimeController>.instance.gameplayDeltaTime;
			Color color = this.stadiumColor;
			color.a = (this.stadiumFadeTime > 0f) ? (this.stadiumColor.a * Mathf.Clamp01(1f - this.fadeTimer / this.stadiumFadeTime)) : 0f;
			this.spStadium.color = color;
		}
	}
}
