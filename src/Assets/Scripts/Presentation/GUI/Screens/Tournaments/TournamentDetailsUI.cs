/*
 * Fills the details panel for one tournament: progress bar, image and reward previews. Init stores
 * the tournament and its visual config, lays out the progress slices, then draws everything
 * through UpdateGUI. StartMatch forwards the stored tournament to Screen_Tournaments.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentDetailsUI:MonoBehaviour
{
    private Tournament tournament;
    private TournamentVisualConfig tournamentVisualConfig;

    public TournamentsProgressionModule tournamentProgresssion;
    public Screen_Tournaments screenTournaments;
    public TournamentProgressUI tournamentProgressUI;

    [Header("GUI References")]
    public Image spTournamentImage;

    public NextRewardUI nextMatchRewardUI;
    public NextRewardUI tournamentRewardUI;
    public NextRewardUI tournamentCompletedNextMatchRewardUI;
    public GameObject tournamentNotCompletedRewards;
    public GameObject tournamentCompletedReward;


    public void Init(Tournament tournament,TournamentVisualConfig tournamentVisualConfig)
    {
        this.tournament = tournament;
        this.tournamentVisualConfig = tournamentVisualConfig;
        tournamentProgressUI.Init(tournament);
        UpdateGUI();
    }

    public void StartMatch()
    {
        screenTournaments.StartMatch(tournament);
    }

    public void UpdateGUI()
    {
        tournamentProgressUI.UpdateGUI();

        spTournamentImage.sprite = tournamentVisualConfig.tournamentImage;


        int numberOfWonMatches = tournamentProgresssion.GetTournamentProgressByTournament(tournament);
        bool iSCompleted = tournamentProgresssion.IsTournamentCompleted(tournament); 

        this.tournamentRewardUI.UpdateGUI(tournament.rewardTournament);
        // The tournament picks the next-match reward from the won-match count and the completion
        // flag.
        this.nextMatchRewardUI.UpdateGUI(tournament.GetRewardByTournamentProgress(numberOfWonMatches,iSCompleted));
        this.tournamentCompletedNextMatchRewardUI.UpdateGUI(tournament.rewardMatchAfterComplete);

        // Exactly one reward group is visible: the pre-completion rewards while unfinished, the
        // post-completion reward once completed.
        this.tournamentNotCompletedRewards.SetActive(!iSCompleted);
        this.tournamentCompletedReward.SetActive(iSCompleted);
    }
}
