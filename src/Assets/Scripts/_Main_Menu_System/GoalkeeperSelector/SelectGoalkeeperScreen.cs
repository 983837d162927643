/*
 * Chooses a tournament and starts gameplay. Each Portero method and GoToLevel stores the chosen
 * tournament and calls GoTo2Game, which writes it into the shared TournamentsDatabase and asks the
 * SceneLoader singleton to load the game using that tournament's configuration path. Every Portero
 * method selects tournaments[0].
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectGoalkeeperScreen : MonoBehaviour
{
	public TournamentsDatabase tournamentsDatabase;

	public Tournament[] tournaments;

	public GameplayTimeline[] timelines;

    public TimelineButton[] timelineButtons;

	private Tournament selectedTournament;

	public void Portero1()
	{
		selectedTournament = tournaments[0];
		GoTo2Game();
	}

	public void Portero2()
	{
		selectedTournament = tournaments[0];
		GoTo2Game();
	}

	public void GoToLevel(GameplayTimeline gameplayTimeline)
	{
        // Overwrites the timeline at the database's selectedTimelineIndex inside tournaments[0],
        // so the clicked level is the one in that slot when the game starts.
        tournaments[0].timelines[tournamentsDatabase.selectedTimelineIndex] = gameplayTimeline;
        selectedTournament = tournaments[0];
        GoTo2Game();
	}

	public void Portero3()
	{
		selectedTournament = tournaments[0];
		GoTo2Game();
	}

	public void Portero4()
	{
		selectedTournament = tournaments[0];
		GoTo2Game();
	}

	public void Portero5()
	{
		selectedTournament = tournaments[0];
		GoTo2Game();
	}

	public void Portero6()
	{
		selectedTournament = tournaments[0];
		GoTo2Game();
	}

	public void Portero7()
	{
		selectedTournament = tournaments[0];
		GoTo2Game();
	}

	private void GoTo2Game()
	{
		// The selection is stored in the database before the scene change is requested.
		tournamentsDatabase.selectedTournamnet = selectedTournament;
		Singleton<SceneLoader>.instance.GoToGameFromMainMenu(selectedTournament.GetGameplayConfigurationPath());
	}
}
