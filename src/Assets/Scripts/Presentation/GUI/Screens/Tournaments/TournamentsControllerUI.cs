/*
 * Runs the scrolling list of tournaments. Init points the touch scroller at the GUI camera and
 * fills the entry widgets, registering each visual config once with References. GoToTournament
 * builds one chained animation that scrolls to each unviewed tournament in turn and plays its
 * unlock animation. Update ticks that director every frame; when it finishes, the tournaments are
 * marked viewed and the list is redrawn. Selecting an entry is passed up to Screen_Tournaments.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TournamentsControllerUI : MonoBehaviour
{
    private const string UNLOCK_TRIGGER = "UNLOCK";

    //Managers
    public TournamentsProgressionModule tournamentsProgression;
    public CardsProgressionModule cardsProgressionModule;
    public TournamentsDatabase tournamentsDatabase;

    public GameObject tournamentUIPrefab;
    public List<TournamentVisualConfig> tournamentsVisualConfigurations;
    public TournamentVisualConfig tutorialTournamentVisualConfig;

    public TournamentElementUI[] tournamentElements;

    public Screen_Tournaments screenTournaments;

    public TouchControllerVelocity touchController;

    private AnimatedActionDirector tournamentScrollDirector;   
    /// <summary>
    /// Kept between GoToTournament and the director's completion callback, which marks these
    /// tournaments viewed and then clears the field.
    /// </summary>
    private List<Tournament> tournamentsUnviewed;

    public void Init()
    {
        this.touchController.worldCamera = screenTournaments.guiCam;
        this.touchController.Init(null,null);

        UpdateTournamentElementsUI();
    }

    private void UpdateTournamentElementsUI()
    {
        for (int i = 0; i < this.tournamentsDatabase.tournaments.Length; i++)
        {
            var realTournament = this.tournamentsDatabase.tournaments[i];

            bool locked = !this.tournamentsProgression.IsTournamentUnlocked(realTournament.id);
            bool viewed = this.tournamentsProgression.IsTournamentViewed(realTournament.id);

            // Index i must also be valid in tournamentElements and
            // tournamentsVisualConfigurations, since these arrays are matched to the database by
            // position.
            this.tournamentElements[i].Init(realTournament, cardsProgressionModule, tournamentsProgression, locked,viewed,this,this.tournamentsVisualConfigurations[i]);
                      
            // A config is registered only when References has none for that tournament, so
            // repeated Init calls from OnEnable or ResetValues add no duplicates.
            if(Singleton<References>.instance.GetTournamentVisualConfigByTournament(this.tournamentsVisualConfigurations[i].tournament) == null)
            {
                Singleton<References>.instance.AddTournamentVisualConfiguration(this.tournamentsVisualConfigurations[i]);  
            }
        }
        
        // The tutorial config has no list entry but is registered the same way.
        if(Singleton<References>.instance.GetTournamentVisualConfigByTournament(tutorialTournamentVisualConfig.tournament) == null)
        {
            Singleton<References>.instance.AddTournamentVisualConfiguration(tutorialTournamentVisualConfig);
        }
    }

    public void GoToTournamentInmediate(Tournament tournament)
    {
        // Entries are 600 units apart and tournamentNumber starts at 1, so tournament 3 scrolls by
        // (3-1)*600 = 1200.
        var bestPosition = touchController.GetPositionAfterDisplacement((tournament.tournamentNumber-1) * 600f);  
        this.touchController.MoveContent(bestPosition);
    }

    public void GoToTournament(List<Tournament> tournamentsUnviewed)
    {
        List<AnimatedAction> listActions = new List<AnimatedAction>();
                
        var beginPosition = this.touchController.GetContentPosition();

        for (int i = 0; i < tournamentsUnviewed.Count; i++)
        {
            // Each scroll starts where the previous one ended, so several unviewed tournaments are
            // visited one after another.
            var endPosition = touchController.GetPositionAfterDisplacement((tournamentsUnviewed[i].tournamentNumber - 1) * 600f);

            AnimatedAction action = new AnimatedActionPosition(this.touchController.content,beginPosition,endPosition,0.35f,0f);
            // tournamentNumber-1 picks this tournament's list entry. TournamentUnlocked is handed
            // over as a callback for its unlock animation.
            AnimatedActionAnimator animAction = new AnimatedActionAnimator(this.tournamentElements[tournamentsUnviewed[i].tournamentNumber-1].lockedAnimator, UNLOCK_TRIGGER, "ANIM_Unlock", 0f, TournamentUnlocked, null);

            listActions.Add(action);
            listActions.Add(animAction);

            beginPosition = endPosition;
        }

        this.tournamentScrollDirector = new AnimatedActionDirector(listActions, TournamentsViewed);
        this.tournamentScrollDirector.Init();
        this.tournamentsUnviewed = tournamentsUnviewed;
    }

    private void TournamentUnlocked()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_OPEN_PURCHASE_POPUP, false);
    }

    private void TournamentsViewed()
    {
        for (int i = 0; i < this.tournamentsUnviewed.Count; i++)
        {
            tournamentsProgression.TournamentViewed(tournamentsUnviewed[i]);
        }

        this.tournamentsUnviewed = null;

        //Refresh
        UpdateTournamentElementsUI();

    }

    public void TournamentSelected(Tournament tournament, TournamentVisualConfig tournamentVisualConfig)
    {
        screenTournaments.GoToTournamentDetails(tournament, tournamentVisualConfig);
    }

    public void ResetValues()
    {
        touchController.ResetScroll();
        Init();
    }

    void Update()
    {
        if (this.tournamentScrollDirector != null && this.tournamentScrollDirector.IsRunning())
        {
            this.tournamentScrollDirector.UpdateState(Time.deltaTime);
        }
    }
}
