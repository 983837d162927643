/*
 * Switches the tournaments screen between a scrolling list and one tournament's details, using
 * TournamentsProgressionModule as shared state. ShowScreen refreshes states, then either animates
 * through unviewed tournaments or jumps to the last selected one. Opening details records the
 * selection and registers a back-button action. That action restores the list and reruns
 * ShowScreen. StartMatch advances the tournament's timeline before asking the menu controller to
 * start the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class Screen_Tournaments : AbstractScreen
{
    //Managers
    public TournamentsControllerUI tournamentsControllerUI;
    public TournamentDetailsUI tournamentDetailsUI;
    public TournamentsDatabase tournamentsDatabase;
    public TournamentsProgressionModule tournamentsProgression;

    [Header("GUI References")]
    public TopbarControllerUI topbarControllerUI;

    public override void Init(Camera guiCam)
    {
        base.Init(guiCam);
    }

    void OnEnable()
    {
        // Activated before Init so the list controller rebuilds its entries from current
        // progression each time the screen object is enabled.
        tournamentsControllerUI.gameObject.SetActive(true);
        tournamentsControllerUI.Init();
    }

    public void GoToTournamentDetails(Tournament tournament,TournamentVisualConfig tournamentVisualConfig)
    {
        tournamentsControllerUI.gameObject.SetActive(false);
        tournamentDetailsUI.gameObject.SetActive(true);

        tournamentDetailsUI.Init(tournament,tournamentVisualConfig);
        tournamentsProgression.TournamentSelected(tournament);

        // CloseTournamentDetails is queued on the back button, so leaving details returns to the
        // list and reruns ShowScreen.
        Singleton<Backbutton>.instance.AddAction(CloseTournamentDetails);

    }

    private void CloseTournamentDetails()
    {
        tournamentsControllerUI.gameObject.SetActive(true);
        tournamentDetailsUI.gameObject.SetActive(false);

        ShowScreen();
    }

    public override void ResetScreen()
    {
        tournamentsControllerUI.gameObject.SetActive(true);
        tournamentDetailsUI.gameObject.SetActive(false);

        tournamentsControllerUI.ResetValues();
    }

    public void StartMatch(Tournament tournament)
    {
        tournamentsProgression.SelectNextTimeline(tournament);
        Singleton<MenuController>.instance.StartGame(tournament);
    }


    public override void ShowScreen()
    {
        // States are refreshed first so the unviewed list read next reflects any unlocks since the
        // last visit.
        tournamentsProgression.UpdateTournamentsStates();

        List<Tournament> unviewedTournaments = tournamentsProgression.GetUnviewedTournaments();

        if (unviewedTournaments != null && unviewedTournaments.Count > 0)
        {
            tournamentsControllerUI.GoToTournament(unviewedTournaments);
        }
        else
        {
            Tournament tournament = tournamentsProgression.GetLastTournamentSelected();
            tournamentsControllerUI.GoToTournamentInmediate(tournament);
        }
    }
}
