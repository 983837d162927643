/*
 * Tracks one match on the gameplay delta time. Setup stores the timeline, starts it with the pools
 * and, on the first call only, derives the ratio between in-game time and real time. Update
 * advances the match clock, the timeline and camera shake each frame. When the clock reaches
 * inGameTime the state becomes LAST_CHANCE, and the next PlayFinished call then hands the coin
 * count to GameController.FinishMatch.
 */
using System;
using UnityEngine;

public class MatchController : MonoBehaviour
{
	public enum MatchState
	{
		PLAY_TIME,
		LAST_CHANCE,
		FINISHED
	}

	public SoccerPlayerController playerController;

	[Header("Gameplay Config")]
	public GameplayTimeline timeline;

	public DefendersPool defendersPool;

	/// <summary>
	/// Handed to the timeline in Init and restarted together in RestartPools.
	/// </summary>
	public ObjectPool[] pools;

	public GameController gameController;

	public CameraShake gameplayCamera;

	[Header("Time")]
	public float inGameTime;

	public float realTime;

	private float timeRatio;

	private float currentMatchTime;

	[Header("GUI Controllers")]
	public ScoreUI scoreUI;

	private int myTeamScore;

	private int enemyTeamScore;

	private MatchController.MatchState matchState;

	private int coinsCollected;

	private bool initialized;

	/// <summary>
	/// Runs again on every timeline change through GameController.SetupTimeline: the timeline and
	/// realTime are replaced each time, but timeRatio and the starting state are only set on the
	/// first call.
	/// </summary>
	public void Setup(Tournament tournament, GameplayTimeline timeline)
	{
		this.timeline = timeline;
		this.realTime = tournament.matchRealTime;
		this.Init();
		if (!this.initialized)
		{
			// For example, inGameTime 90 and realTime 180 give a ratio of 0.5, so the clock
			// reaches 90 after 180 seconds of gameplay delta time.
			this.timeRatio = this.inGameTime / this.realTime;
			this.matchState = MatchController.MatchState.PLAY_TIME;
			this.initialized = true;
		}
	}

	/// <summary>
	/// GameController.RestartGameplayElements calls Setup again with the next timeline, so the
	/// Restart call below acts on that new timeline.
	/// </summary>
	public void RestartMatch()
	{
		this.gameController.RestartGameplayElements();
		this.timeline.Restart();
	}

	private void Init()
	{
		this.timeline.Init(this.pools);
	}

	public string GetFormattedMatchTime()
	{
		return Converter.GetFormattedMinutesAndSeconds(this.currentMatchTime);
	}

	private void Update()
	{
		// Uses gameplay delta time, so the clock, the timeline and the shake all stop while
		// DeltaTimeController has it disabled.
		float deltaTime = Singleton<DeltaTimeController>.instance.gameplayDeltaTime;
		this.UpdateMatchTime(deltaTime);
		this.timeline.UpdateTimeline(deltaTime);
		this.gameplayCamera._Update(deltaTime);
	}

	private void LastChance()
	{
	}

	private void UpdateMatchTime(float deltaTime)
	{
		this.currentMatchTime += deltaTime * this.timeRatio;
		// Reaching the end only switches to LAST_CHANCE; the match finishes later, in
		// PlayFinished.
		if (this.currentMatchTime >= this.inGameTime)
		{
			this.matchState = MatchController.MatchState.LAST_CHANCE;
		}
	}

	public void MyTeamGoal()
	{
		this.myTeamScore++;
		this.scoreUI.UpdateGUI();
	}

	public void EnemyTeamGoal()
	{
		this.enemyTeamScore++;
		this.scoreUI.UpdateGUI();
	}

	public void CoinCollected()
	{
		this.coinsCollected++;
		this.playerController.CoinCollected();
	}

	private void FinishMatch()
	{
		this.matchState = MatchController.MatchState.FINISHED;
		Singleton<GameController>.instance.FinishMatch(this.coinsCollected);
	}

	public int GetMyTeamScore()
	{
		return this.myTeamScore;
	}

	public int GetEnemyTeamScore()
	{
		return this.enemyTeamScore;
	}

	public MatchController.MatchState GetMatchState()
	{
		return this.matchState;
	}

	public void RestartPools()
	{
		for (int i = 0; i < this.pools.Length; i++)
		{
			this.pools[i].RestartPool();
		}
	}

	public void InitClash(Clash nextClash)
	{
		// Only an ATTACK_DIAGONAL against DEFENDER clash releases the defender most recently taken
		// from the defenders pool.
		if (nextClash.myType == SoccerPlayerType.ATTACK_DIAGONAL && nextClash.enemyType == SoccerPlayerType.DEFENDER)
		{
			this.defendersPool.ReleaseLastElement();
		}
	}

	/// <summary>
	/// Audio is stopped on every call, and the match only ends when the clock has already reached
	/// LAST_CHANCE.
	/// </summary>
	public void PlayFinished()
	{
		Singleton<AudioController>.instance.StopAll();
		if (this.matchState == MatchController.MatchState.LAST_CHANCE)
		{
			this.FinishMatch();
		}
	}
}
