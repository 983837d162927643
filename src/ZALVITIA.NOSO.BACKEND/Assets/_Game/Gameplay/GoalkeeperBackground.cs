/*
 * Moves the background goalkeeper each frame with gameplay time until the timeline reaches its
 * versus point. It then starts the striker-versus-goalkeeper animation once and stops moving the
 * goalkeeper. Setup sets the tournament's goalkeeper sprite and records the start position only on
 * the first call; Restart puts the goalkeeper back there and re-arms the trigger.
 */
using UnityEngine;

public class GoalkeeperBackground : MonoBehaviour
{
	public Goalkeeper goalkeeper;

	public SpriteRenderer spGoalkeeper;

	private GameplayTimeline timeline;

	private GameController gameController;

	private Vector3 initialPosition;

	private bool initialized;

	private bool versusStarted;

	public void Setup(Tournament tournament, GameplayTimeline timeline, GameController gameController)
	{
		this.timeline = timeline;
		this.gameController = gameController;
		this.spGoalkeeper.sprite = Singleton<References>.instance.GetTournamentGameplayConfigByTournament(tournament).spGoalkeeperGameplay;
		if (!this.initialized)
		{
			this.initialPosition = this.goalkeeper.transform.localPosition;
			this.initialized = true;
		}
		this.Restart();
	}

	public void Restart()
	{
		this.goalkeeper.transform.localPosition = this.initialPosition;
		this.goalkeeper.movableObject.Init();
		this.versusStarted = false;
	}

	private void Update()
	{
		if (this.versusStarted)
		{
			return;
		}
		// The goalkeeper still moves on the frame the threshold is crossed, before versusStarted
		// stops further updates.
		this.goalkeeper.movableObject.Move(Singleton<DeltaTimeController>.instance.gameplayDeltaTime);
		if (this.timeline.GetNormalizedState() >= this.timeline.normalizedTimeToStartVersusAnimation)
		{
			this.versusStarted = true;
			this.gameController.StartVersusAnimation(SoccerPlayerType.STRIKER, SoccerPlayerType.GOALKEEPER);
		}
	}
}
