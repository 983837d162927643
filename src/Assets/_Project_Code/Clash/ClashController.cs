/*
 * Runs the clash flow. StartVersusAnimation picks the Clash for a role pair and plays its versus
 * sequence; when that finishes, the clash goes to GameController and its clash sequence plays.
 * While the clash runs, the ball reports green or red here. The outcome arrives through
 * SuccessfulClash or EnergyEmpty, which score goals, restart the match and play the result
 * sequence with follow-up callbacks. nextClash is the shared state every step reads, and Init
 * resets it to striker versus defender. Setup chooses the defender and goalkeeper ball configs
 * from the tournament or from a timeline override.
 */
using System;
using UnityEngine;

public class ClashController : MonoBehaviour
{
	public ClashImagesSO clashesConfig;
	public CinematicDirector cinematicDirector;
	public GameController gameController;
	public MatchController matchController;
	
	/// <summary>
	/// Holds the ball colour last reported through GreenBall or RedBall; read through IsGreenBall.
	/// </summary>
	private bool isGreenBall;
	/// <summary>
	/// The clash being prepared or played. Each outcome method reads it to decide which goals and
	/// sequences follow.
	/// </summary>
	private Clash nextClash;
	private bool successfulClash;

	public BallClashConfig ballConfigDefender;
	public BallClashConfig ballConfigGoalkeeper;

	public void Init()
	{
		// Default pairing, used until a versus animation picks another.
		nextClash = clashesConfig.GetClashByPlayerType(SoccerPlayerType.STRIKER, SoccerPlayerType.DEFENDER);
	}

	public void GreenBall()
	{
		isGreenBall = true;
	}
	
	public void RedBall()
	{
		isGreenBall = false;
	}
    
	public void InitClash()
	{
		ShowClash(nextClash.clashSequenceID);
	}

	public void StartVersusAnimation(SoccerPlayerType myType, SoccerPlayerType enemyType)
	{
		nextClash = clashesConfig.GetClashByPlayerType(myType, enemyType);
		// The clash sequence starts only from this callback, after the versus sequence ends.
		cinematicDirector.PlaySequence(nextClash.versusSequenceID, OnVersusAnimationFinished);
		gameController.EnterVersus();
	}

	private void OnVersusAnimationFinished()
	{
		gameController.OnEnterClash(nextClash);
		InitClash();
	}

	public BallClashConfig GetBallClashConfig()
	{
		BallClashConfig ballClashConfig = null;
		// A defender opponent takes priority; otherwise a goalkeeper on either side selects the
		// goalkeeper config. Any other pairing returns null.
		if (nextClash.enemyType == SoccerPlayerType.DEFENDER)
		{
			ballClashConfig = ballConfigDefender;
		}
		else if(nextClash.enemyType == SoccerPlayerType.GOALKEEPER || nextClash.myType == SoccerPlayerType.GOALKEEPER)
		{
			ballClashConfig = ballConfigGoalkeeper;
		}

		return ballClashConfig;
	}

    private void ShowClash(string sequenceID)
    {
	    cinematicDirector.PlaySequence(sequenceID, null);
    }

	public void SuccessfulClash()
	{
		// PlayFinished is chained after the result sequence only when a goalkeeper is involved;
		// defender-only clashes pass null.
		Action actionAfterSequence = null;
		successfulClash = true;
		
		if (nextClash.myType == SoccerPlayerType.GOALKEEPER || nextClash.enemyType == SoccerPlayerType.GOALKEEPER)
		{
			actionAfterSequence = PlayFinished;
		}
		
		// Beating a goalkeeper scores a goal. Winning as goalkeeper restarts the match and resumes
		// play. Beating a defender only resumes play.
		if (nextClash.enemyType == SoccerPlayerType.GOALKEEPER)
		{
			MyTeamGoal(actionAfterSequence);
		}
		else if (nextClash.myType == SoccerPlayerType.GOALKEEPER)
		{
			matchController.RestartMatch();
			ShowResultAnimation(nextClash.successSequenceID, ResumeGameplay, actionAfterSequence);
		}
		else
		{
			ShowResultAnimation(nextClash.successSequenceID, ResumeGameplay, actionAfterSequence);
		}

		// EndedClash resets nextClash through Init, so it has to run last, after the sequence IDs
		// and player index have been read from the current clash.
		EndedClash();
	}

	public void EnergyEmpty()
	{
		Action actionAfterSequence = null;
		successfulClash = false;
		
		if (nextClash.myType == SoccerPlayerType.GOALKEEPER || nextClash.enemyType == SoccerPlayerType.GOALKEEPER)
		{
			actionAfterSequence = PlayFinished;
		}
		
		if (nextClash.myType == SoccerPlayerType.GOALKEEPER)
		{
			// Captures actionAfterSequence, which is PlayFinished here because myType is
			// goalkeeper. After running it, the lambda forces the next clash back to striker
			// versus defender.
			Action resumeGameplayAndForceDefenderClash = () =>
			{
				ResumeGameplay();
				actionAfterSequence();
				nextClash = clashesConfig.GetClashByPlayerType(SoccerPlayerType.STRIKER, SoccerPlayerType.DEFENDER);
			};
			EnemyTeamGoal(resumeGameplayAndForceDefenderClash);
		}
		else if(nextClash.enemyType == SoccerPlayerType.GOALKEEPER)
		{
			GoalFailed(actionAfterSequence);
		}
		else
		{
			// Losing to a defender chains straight into a goalkeeper-versus-defender versus
			// animation, passing 0.2 instead of the 0.99 used by the shorter overload.
			ShowResultAnimation(nextClash.failureSequenceID, GoalkeeperVSDefender, 0.2f, actionAfterSequence);
		}
	}

	/// <summary>
	/// Scores, restarts the match, then starts a new striker-versus-defender versus animation from
	/// the success sequence.
	/// </summary>
	private void MyTeamGoal(Action actionAfterSequence)
	{
		matchController.MyTeamGoal();
		matchController.RestartMatch();
		ShowResultAnimation(nextClash.successSequenceID, StrikerVSDefender, 0.2f, actionAfterSequence);
	}
	
	private void EnemyTeamGoal(Action actionAfterSequence)
	{
		matchController.EnemyTeamGoal();
		matchController.RestartMatch();
		// There is no last-shot action here, so play continues only through the after-sequence
		// callback passed in.
		ShowResultAnimation(nextClash.failureSequenceID, null, 0.2f, actionAfterSequence);
	}

	private void GoalFailed(Action actionAfterSequence)
	{
		matchController.RestartMatch();
		ShowResultAnimation(nextClash.failureSequenceID, GoalkeeperVSDefender, 0.2f, actionAfterSequence);
	}

	private void ShowResultAnimation(string sequenceID, Action actionOnLastShot, Action actionAfterSequence)
	{
		// The shorter overload always passes 0.99 as the time-to-action value.
		ShowResultAnimation(sequenceID, actionOnLastShot, 0.99f, actionAfterSequence);
	}
	
	private void ShowResultAnimation(string sequenceID, Action actionOnLastShot, float timeToAction, Action actionAfterSequence)
	{
		// The index stays -1 when the opponent is a defender or the match state is PLAY_TIME; it
		// becomes 2 otherwise.
		int playerIndex = -1;

		if (nextClash.enemyType != SoccerPlayerType.DEFENDER)
		{
			playerIndex = matchController.GetMatchState() == MatchController.MatchState.PLAY_TIME ? -1 : 2;
		}
		
		cinematicDirector.PlaySequence(sequenceID, actionOnLastShot, timeToAction, playerIndex, actionAfterSequence);
		Singleton<GameController>.instance.SetGameState(GameController.GameState.ON_CLASH_RESULT);		
	}

	public void Setup(Tournament currentTournament, GameplayTimeline currentTimeline)
	{
		// The timeline's own ball configs replace the tournament's only when
		// overrideTournamentConfig is set, and that one flag decides both configs.
		var defenderBallConfig = currentTimeline.overrideTournamentConfig
			? currentTimeline.defenderBallConfig
			: currentTournament.ballDefender;
		
		var goalkeeperBallConfig = currentTimeline.overrideTournamentConfig
			? currentTimeline.goalkeeperBallConfig
			: currentTournament.ballGoalkeeper;
		
		ballConfigDefender = defenderBallConfig;
		ballConfigGoalkeeper = goalkeeperBallConfig;
	}
	
	private void StrikerVSDefender()
	{
		StartVersusAnimation(SoccerPlayerType.STRIKER, SoccerPlayerType.DEFENDER);
	}
	
	private void GoalkeeperVSDefender()
	{
		StartVersusAnimation(SoccerPlayerType.GOALKEEPER, SoccerPlayerType.DEFENDER);
	}
	
	private void ResumeGameplay()
	{
		gameController.ResumeGameplay();
	}
	
	private void PlayFinished()
	{
		matchController.PlayFinished();
	}

	private void EndedClash()
	{
		// Stops the ray loop that a green ball starts and fades the crowd sound back in.
		Singleton<AudioController>.instance.StopFX(AudioFX.AudioFXType.FX_VERSUS_BALL_RAYS);
		Singleton<AudioController>.instance.FadeIn(AudioFX.AudioFXType.FX_CROWD, .5f, true, true);

		if (nextClash.myType == SoccerPlayerType.GOALKEEPER && !successfulClash)
		{
			matchController.EnemyTeamGoal();
		}

		Init();
	}

	public bool IsGreenBall()
	{
		return isGreenBall;
	}

	public Clash GetCurrentClash()
	{
		return nextClash;
	}
}
