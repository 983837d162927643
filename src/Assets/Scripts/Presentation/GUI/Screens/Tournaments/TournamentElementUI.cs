/*
 * Draws one entry in the tournament list and forwards taps to TournamentsControllerUI. Init
 * receives everything from the controller, including precomputed locked and viewed flags, and
 * redraws at once. UpdateGUI sets the title, thumbnail, lock overlay, clickability and a completed
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentElementUI : MonoBehaviour
{
    private const string UNLOCK_TRIGGER = "UNLOCK";

    private CardsProgressionModule cardsProgressionModule;
    private TournamentsProgressionModule tournamentsProgressionModule;

    private TournamentsControllerUI tournamentsControllerUI;

    private Tournament tournament;
    private TournamentVisualConfig tournamentVisualConfig;

    private bool locked;
    private bool viewed;

    [Header("GUI References")]
    public Text lbTournamentTitle;
    public Image spTournamentImage;
    public TournamentLockedElementsUI lockElements;
    public Graphic btSelectTournament;
    public Animator lockedAnimator;
    public Text lbCompleted;

    public void Init(Tournament tournament, CardsProgressionModule cardsProgressionModule, TournamentsProgressionModule tournamentsProgressionModule, bool locked, bool viewed, TournamentsControllerUI tournamentsControllerUI, TournamentVisualConfig tournamentVisualConfig)
    {
        this.cardsProgressionModule = cardsProgressionModule;
        this.tournamentsProgressionModule = tournamentsProgressionModule;
        this.tournament = tournament;
        this.locked = locked;
        this.viewed = viewed;
        this.tournamentsControllerUI = tournamentsControllerUI;
        this.tournamentVisualConfig = tournamentVisualConfig;
        UpdateGUI();
    }

    /// <summary>
    /// Hands both the tournament and its visual config up so the details panel can show the
    /// matching image.
    /// </summary>
    public void OpenTournament()
    {
        tournamentsControllerUI.TournamentSelected(tournament, tournamentVisualConfig);
        //No matter if locked or unlocked, always navigate to screen tournament details.
    }

    public void UpdateGUI()
    {        
        lbTournamentTitle.text = tournament.tournamentName;
        spTournamentImage.sprite = tournamentVisualConfig.tournamentThumbnail;
        // The lock overlay stays up for a tournament that is unlocked but not yet viewed, so the
        // controller's unlock animation can reveal it later. For example, locked=false and
        // viewed=false still shows the overlay.
        lockElements.gameObject.SetActive(locked || !viewed);
        // Hits on the select graphic are accepted only when the tournament is both unlocked and
        // viewed, the exact complement of the overlay condition above.
        btSelectTournament.raycastTarget = !locked && viewed;
        lockElements.UpdateGUI(tournament, cardsProgressionModule);

        bool tournamentCompleted = this.tournamentsProgressionModule.IsTournamentCompleted(this.tournament);
        lbCompleted.gameObject.SetActive(tournamentCompleted);
    }
}
