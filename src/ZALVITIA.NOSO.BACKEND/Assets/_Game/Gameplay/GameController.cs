/*
 * Runs one match scene. Awake reads the tournament and timeline selected in the tournaments
 * database and puts the tournament's cinematic prefabs into fixed shot slots. It creates the
 * gameplay tutorial if the player has not passed it, then gives the timeline to the clash, energy,
 * match, background and goalkeeper controllers. During play it moves between normal play and
 * clashes: it freezes or restores gameplay delta time, hides or shows the gameplay camera,
 * switches UI screens and tells each subsystem, and it raises static events when a clash starts or
 * energy runs out. When MatchController ends the match, FinishMatch compares the scores, pays the
 * rewards, advances tournament progress and logs analytics.
 */
using NeonSoccer;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : Singleton<GameController>
{
	public enum GameState
	{
		PLAYING,
		ON_CLASH,
		ON_CLASH_RESULT,
		FINISHED
	}

	[Header("Tutorial References")]
	public GameObject spTutorialFade;

	[Header("Modules references")]
	public PlayerEconomyModule playerEconomyModule;

	public TournamentsProgressionModule tournamentsProgressionModule;

	public PlayerConfigModule playerConfig;

	[Header("Gameplay references")]
	public ScreensController uiScreensController;

	public ClashController clashController;

	public EnergyController energyController;

	public SoccerPlayerController playerController;

	public DragObject touchPlayerZone;

	/// <summary>
	/// Set to true when a clash starts or energy runs out, and back to false in ResumeGameplay and
	/// FinishMatch.
	/// </summary>
	public bool isOnClash;

	/// <summary>
	/// Written directly by Start and otherwise through SetGameState, which also shows or hides the
	/// gameplay screens.
	/// </summary>
	public GameState gameState;

	public BackgroundController backgroundController;

	public GameplayController gameplayController;

	public ClashControllerUI clashControllerUI;

	public PauseScreenUI pauseScreenUI;

	public MatchController matchController;

	public MatchResultControllerUI matchRestulControllerUI;

	public Camera gameplayUICamera;

	public GraphicRaycaster gameplayRaycaster;

	[Header("References to set up gameplay")]
	public Tournament currentTournament;

	/// <summary>
	/// Looked up from References for the current tournament in SetUpGameplay; it supplies the four
	/// cinematic prefabs and is passed to the background controller.
	/// </summary>
	private TournamentGameplayConfig tournamentGameplayConfig;

	public CinematicClashSequence strikerGoalkeeperSuccessSequence;

	public CinematicClashSequence strikerGoalkeeperFailureSequence;

	public CinematicClashSequence clashStrikerGoalkeeperSequence;

	public CinematicSequence versusSequence;

	public TournamentsDatabase tournamentsDatabase;

	public Text DEBUG_lbLevel;

	public GoalkeeperBackground goalkeeperBackground;

	public GameplayTutorialController gameplayTutorial { get; set; }

	/// <summary>
	/// Static event, so a handler stays registered until it unsubscribes, whichever GameController
	/// instance raises it; raised as the last step of EnergyEmpty.
	/// </summary>
	public static event Action OnEnergyEmpty;

	/// <summary>
	/// Raised as the last step of OnEnterClash, after every subsystem has entered the clash.
	/// </summary>
	public static event Action OnInitClash;

	public void StartVersusAnimation(SoccerPlayerType myType, SoccerPlayerType enemyType)
	{
		this.clashController.StartVersusAnimation(myType, enemyType);
		// The gameplay screen is hidden with the same 0.5 argument that ResumeGameplay uses to
		// show it again.
		this.uiScreensController.DisableGameplayScreen(0.5f);
	}

	/// <summary>
	/// Also listed in the component's inspector context menu; Awake calls it once at scene start.
	/// </summary>
	[ContextMenu("Set up gameplay")]
	private void SetUpGameplay()
	{
		this.currentTournament = this.tournamentsDatabase.selectedTournamnet;
		// selectedTimelineIndex must be a valid index into this tournament's timelines array.
		GameplayTimeline timeline = this.currentTournament.timelines[this.tournamentsDatabase.selectedTimelineIndex];
		this.tournamentGameplayConfig = Singleton<References>.instance.GetTournamentGameplayConfigByTournament(this.currentTournament);
		GameObject goalkeeperSuccessObject = UnityEngine.Object.Instantiate<GameObject>(this.tournamentGameplayConfig.goalkeeperSuccessPrefab, this.strikerGoalkeeperSuccessSequence.transform);
		CinematicShot goalkeeperSuccessShot = goalkeeperSuccessObject.GetComponent<CinematicShot>();
		// Replaces slot 1 of the success sequence, as is done for the failure sequence below; the
		// clash and versus sequences replace slot 0. Each shots array must already be long enough
		// to hold that slot.
		this.strikerGoalkeeperSuccessSequence.shots[1] = goalkeeperSuccessShot;
		GameObject goalkeeperFailureObject = UnityEngine.Object.Instantiate<GameObject>(this.tournamentGameplayConfig.goalkeeperFailurePrefab, this.strikerGoalkeeperFailureSequence.transform);
		CinematicShot goalkeeperFailureShot = goalkeeperFailureObject.GetComponent<CinematicShot>();
		this.strikerGoalkeeperFailureSequence.shots[1] = goalkeeperFailureShot;
		GameObject clashGoalkeeperObject = UnityEngine.Object.Instantiate<GameObject>(this.tournamentGameplayConfig.clashGoalkeeperPrefab, this.clashStrikerGoalkeeperSequence.transform);
		CinematicShot clashGoalkeeperShot = clashGoalkeeperObject.GetComponent<CinematicShot>();
		this.clashStrikerGoalkeeperSequence.shots[0] = clashGoalkeeperShot;
		GameObject versusObject = UnityEngine.Object.Instantiate<GameObject>(this.tournamentGameplayConfig.versusPrefab, this.versusSequence.transform);
		CinematicShot versusShot = versusObject.GetComponent<CinematicShot>();
		this.versusSequence.shots[0] = versusShot;
		if (!this.playerConfig.gameTutorialPassed)
		{
			this.gameplayTutorial = UnityEngine.Object.Instantiate<GameObject>(Singleton<References>.instance.tutorialGameplay, base.transform).GetComponent<GameplayTutorialController>();
			// Passing false keeps the local transform values, so the tutorial moves to the scene
			// root with the same placement it had under this object.
			this.gameplayTutorial.transform.SetParent(null, false);
		}
		// The tutorial object is created before the timeline is set up, but it is only activated
		// and initialised after every subsystem has been configured.
		this.SetupTimeline(timeline);
		if (!this.playerConfig.gameTutorialPassed)
		{
			this.gameplayTutorial.gameObject.SetActive(true);
			this.gameplayTutorial.Init();
		}
	}

	public bool IsTutorial()
	{
		return !this.playerConfig.gameTutorialPassed;
	}

	/// <summary>
	/// The player controller does its first Init here, and its Update does nothing until then.
	/// </summary>
	public void StartGameplay()
	{
		Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.MUSIC_GAMEPLAY, true, true);
		this.playerController.StartGameplay();
	}

	private void SetupTimeline(GameplayTimeline timeline)
	{
		this.clashController.Setup(this.currentTournament, timeline);
		this.energyController.Setup(this.currentTournament, timeline);
		this.matchController.Setup(this.currentTournament, timeline);
		this.backgroundController.Setup(this.currentTournament, this.tournamentGameplayConfig, timeline);
		this.goalkeeperBackground.Setup(this.currentTournament, timeline, this);
	}

	/// <summary>
	/// Unity calls Awake before OnEnable and Start, so the gameplay is fully set up before the
	/// state is set and the clash controller is initialised.
	/// </summary>
	private void Awake()
	{
		Singleton<AudioController>.instance.GoToGameplay();
		this.SetUpGameplay();
	}

	private void OnEnable()
	{
		// Runs after Awake each time the object is enabled; besides setting the state, it shows
		// the gameplay screen.
		this.SetGameState(GameState.PLAYING);
	}

	private void Start()
	{
		this.clashController.Init();
		// Assigned directly, so unlike SetGameState this does not touch the screens.
		this.gameState = GameState.PLAYING;
	}

	public void PauseGame(Camera versusCamera)
	{
		// Only freezes gameplay delta time; screens, audio and state are left unchanged.
		Singleton<DeltaTimeController>.instance.DisableDeltaTime();
	}

	public void GoToPauseScreen()
	{
		this.uiScreensController.GoToPauseScreen();
		this.pauseScreenUI.Init();
	}

	/// <summary>
	/// Enters a clash: gameplay delta time is frozen first so that nothing advances while the
	/// subsystems switch over.
	/// </summary>
	public void OnEnterClash(Clash clash)
	{
		Singleton<DeltaTimeController>.instance.DisableDeltaTime();
		this.gameplayController.InitClash();
		this.backgroundController.InitClash();
		this.isOnClash = true;
		// Any state other than ON_CLASH_RESULT shows the gameplay screen, and the next line then
		// moves to the clash screen.
		this.SetGameState(GameState.ON_CLASH);
		this.uiScreensController.GoToClashScreen();
		this.matchController.InitClash(clash);
		this.energyController.EnterClash(clash);
		this.clashControllerUI.Init();
		this.playerController.OnEnterClash();
		if (GameController.OnInitClash != null)
		{
			GameController.OnInitClash();
		}
	}

	public void EnterVersus()
	{
		this.energyController.EnterVersus();
	}

	/// <summary>
	/// Reverses OnEnterClash and EnergyEmpty: it restores delta time and audio, returns to PLAYING,
	/// and ends the clash for energy, camera and background. It also stops both versus sound
	/// effects.
	/// </summary>
	public void ResumeGameplay()
	{
		Singleton<DeltaTimeController>.instance.EnableDeltaTime();
		Singleton<AudioController>.instance.ResumeAll();
		this.isOnClash = false;
		this.SetGameState(GameState.PLAYING);
		// The energy controller is given the clash that the clash controller currently holds, so
		// that clash must still be set at this point.
		this.energyController.EndClash(this.clashController.GetCurrentClash());
		this.uiScreensController.GoToGameplayScreen(0.5f);
		this.gameplayController.EndClash();
		this.backgroundController.EndClash();
		Singleton<AudioController>.instance.StopFX(AudioFX.AudioFXType.FX_VERSUS_IN);
		Singleton<AudioController>.instance.StopFX(AudioFX.AudioFXType.FX_VERSUS_OUT);
	}

	/// <summary>
	/// Called by MatchController.RestartMatch. It advances to the next timeline, which runs every
	/// subsystem's Setup again, then resets the backgrounds, the match pools and the energy
	/// material values.
	/// </summary>
	public void RestartGameplayElements()
	{
		this.NextTimeline();
		this.backgroundController.Restart();
		this.goalkeeperBackground.Restart();
		this.matchController.RestartPools();
		this.energyController.ResetMaterialValues();
	}

	private void NextTimeline()
	{
		this.tournamentsProgressionModule.SelectNextTimeline(this.currentTournament);
		// The timeline is read from the database's selected index after SelectNextTimeline has
		// run, so the new selection must already be stored there.
		GameplayTimeline timeline = this.currentTournament.timelines[this.tournamentsDatabase.selectedTimelineIndex];
		this.SetupTimeline(timeline);
	}

	/// <summary>
	/// Like OnEnterClash, it freezes delta time and hides the gameplay camera, but it does not
	/// change gameState or the screens; the clash controller handles the empty-energy case.
	/// </summary>
	public void EnergyEmpty()
	{
		Singleton<DeltaTimeController>.instance.DisableDeltaTime();
		this.energyController.ResetMaterialValues();
		this.gameplayController.InitClash();
		this.backgroundController.InitClash();
		this.isOnClash = true;
		this.clashController.EnergyEmpty();
		if (GameController.OnEnergyEmpty != null)
		{
			GameController.OnEnergyEmpty();
		}
	}

	/// <summary>
	/// ON_CLASH_RESULT hides both the clash and gameplay screens; every other state, including
	/// FINISHED, shows the gameplay screen.
	/// </summary>
	public void SetGameState(GameState gameState)
	{
		this.gameState = gameState;
		if (gameState == GameState.ON_CLASH_RESULT)
		{
			this.uiScreensController.DisableClashScreen();
			this.uiScreensController.DisableGameplayScreen(0.5f);
		}
		else
		{
			this.uiScreensController.EnableGameplayScreen(0.5f);
		}
	}

	/// <summary>
	/// Ends the match: it freezes delta time, turns off the gameplay cameras and raycaster, shows
	/// the result and pays the rewards. Tournament progress and the tutorial flag are updated after
	/// the reward values have been read.
	/// </summary>
	public void FinishMatch(int coinsCollected)
	{
		Singleton<DeltaTimeController>.instance.DisableDeltaTime();
		this.isOnClash = false;
		this.SetGameState(GameState.FINISHED);
		this.gameplayUICamera.enabled = false;
		this.gameplayRaycaster.enabled = false;
		this.gameplayController.cam.enabled = false;
		// A match is won only if my team scored strictly more, so a draw such as 2–2 counts as a
		// loss.
		bool matchWon = this.matchController.GetMyTeamScore() > this.matchController.GetEnemyTeamScore();
		this.matchRestulControllerUI.Show(matchWon);
		// Progress, last-match and completion flags are read before MatchWon runs below, so the
		// reward and the result screen use the progress from before this win.
		int tournamentProgressByTournament = this.tournamentsProgressionModule.GetTournamentProgressByTournament(this.currentTournament);
		bool isLastMatch = this.tournamentsProgressionModule.IsLastMatch(this.currentTournament);
		bool isTournamentCompleted = this.tournamentsProgressionModule.IsTournamentCompleted(this.currentTournament);
		// Stays null on a loss; ApplyRewards only reads it on the winning path.
		NeonSoccer.Reward rewardByTournamentProgress = null;
		if (matchWon)
		{
			rewardByTournamentProgress = this.currentTournament.GetRewardByTournamentProgress(tournamentProgressByTournament, isTournamentCompleted);
		}
		this.ApplyRewards(matchWon, coinsCollected, tournamentProgressByTournament, isLastMatch, isTournamentCompleted, rewardByTournamentProgress);
		this.matchRestulControllerUI.Init(coinsCollected, this.currentTournament, rewardByTournamentProgress, tournamentProgressByTournament, matchWon, this.matchController.GetMyTeamScore(), this.matchController.GetEnemyTeamScore(), isLastMatch, isTournamentCompleted);
		// The tutorial is marked as passed after every finished match, whether it was won or lost.
		this.playerConfig.PassGameTutorial();
		if (matchWon)
		{
			this.tournamentsProgressionModule.MatchWon(this.currentTournament.id);
		}
		Singleton<AnalyticsManager>.instance.LogMatchWon(this.currentTournament.id, this.tournamentsProgressionModule.GetMatchesWonByTournamentID(this.currentTournament.id), matchWon, this.matchController.GetMyTeamScore(), this.matchController.GetEnemyTeamScore());
		// Completion is logged only the first time: the match must be won, be the last one, and
		// the tournament must not already be completed.
		if (matchWon && isLastMatch && !isTournamentCompleted)
		{
			Singleton<AnalyticsManager>.instance.LogTournamentCompleted(this.currentTournament);
		}
	}

	/// <summary>
	/// Sends a win to ApplyWonRewards and a loss to ApplyLooseRewards.
	/// </summary>
	private void ApplyRewards(bool matchWon, int coinsCollected, int tournamentProgress, bool isLastMatch, bool isTournamentCompleted, NeonSoccer.Reward matchReward)
	{
		if (matchWon)
		{
			this.ApplyWonRewards(coinsCollected, tournamentProgress, isLastMatch, isTournamentCompleted, matchReward);
		}
		else
		{
			this.ApplyLooseRewards(coinsCollected);
		}
	}

	/// <summary>
	/// Builds one combined reward. For example, 7 coins with a 1.5 multiplier gives 10.5, which the
	/// int cast truncates to 10; adding a match reward of hc 20 gives 30.
	/// </summary>
	private void ApplyWonRewards(int coinsCollected, int tournamentProgress, bool isLastMatch, bool isTournamentCompleted, NeonSoccer.Reward matchReward)
	{
		List<Pack> packs = new List<Pack>();
		int hc = coinsCollected;
		hc = (int)(hc * this.currentTournament.multiplier);
		hc += matchReward.hc;
		packs.AddRange(matchReward.packs);
		// The tournament's own reward is added only once, on the winning last match of a
		// tournament that is not yet completed.
		if (isLastMatch && !isTournamentCompleted)
		{
			hc += this.currentTournament.rewardTournament.hc;
			packs.AddRange(this.currentTournament.rewardTournament.packs);
		}
		NeonSoccer.Reward reward = new NeonSoccer.Reward();
		reward.hc = hc;
		reward.packs = packs.ToArray();
		// Cards come only from the match reward; the tournament reward adds hc and packs but no
		// cards.
		reward.cards = matchReward.cards;
		Singleton<DataManager>.instance.AccumulateReward(reward);
	}

	/// <summary>
	/// A loss pays only the raw coins, without the tournament multiplier, through the economy
	/// module rather than DataManager.
	/// </summary>
	private void ApplyLooseRewards(int coinsCollected)
	{
		this.playerEconomyModule.AccumulateHC(coinsCollected);
	}

	public GameState GetGameState()
	{
		return this.gameState;
	}
}
