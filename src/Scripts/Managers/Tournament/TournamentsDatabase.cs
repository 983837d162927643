using UnityEngine;

/// <summary>
/// Stores all the tournaments available.
/// </summary>
[CreateAssetMenu (menuName = "Neon Soccer/Tournaments/Tournaments Database")]
public class TournamentsDatabase : ScriptableObject {
    /// <summary>
    /// The cards database.
    /// </summary>
    public CardsDatabase cardsDatabase;

    /// <summary>
    /// Players boosters. Can add or remove boosters.
    /// </summary>
    public BoostersDatabase boostersDatabase;

    /// <summary>
    /// The selected tournamnet.
    /// </summary>
    public Tournament selectedTournamnet;
    /// <summary>
    /// Selected timeline for this match.
    /// </summary>
    public int selectedTimelineIndex;

    /// <summary>
    /// The tournaments.
    /// </summary>
    [Header("Tournaments")]
    public Tournament[] tournaments;
    /// <summary>
    /// The tutorial tournament.
    /// </summary>
    public Tournament tutorialTournament;

    /// <summary>
    /// Gets the tournament by id.
    /// </summary>
    /// <param name="tournamentID">ID of the tournament.</param>
    public Tournament GetTournamentByID(string tournamentID) {
        // The first tournament with a matching id wins, so duplicate ids in the array shadow each
        // other.
        Tournament tournament = null;
        for (int i = 0; i < tournaments.Length; i++) {
            if (tournaments[i].id == tournamentID) {
                tournament = tournaments[i];
                break;
            }
        }
        // Falls back to the tutorial tournament, which is not in the array. This needs
        // tutorialTournament assigned whenever the id is not in the array. If neither matches, the
        // result is null.
        if (tournament == null && tutorialTournament.id == tournamentID) {
            tournament = tutorialTournament;
        }

        return tournament;
    }

    /// <summary>
    /// Selects the tutorial tournament.
    /// </summary>
    public void SelectTutorialTournament() {
        // Selection is stored on this asset, so it is shared by everything holding a reference to
        // the database.
        selectedTournamnet = tutorialTournament;
    }

    /// <summary>
    /// Selects the tournament.
    /// </summary>
    /// <param name="tournament">Tournament.</param>
    public void SelectTournament(Tournament tournament) {
        selectedTournamnet = tournament;
    }

    #region Editor Module
    /// <summary>
    /// Setups all the references in the database.
    /// </summary>
    [ContextMenu("Setup Tournaments")]
    void SetupTournaments() {
    }
    #endregion
}
