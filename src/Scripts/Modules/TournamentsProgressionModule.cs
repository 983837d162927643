using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stores the state of the unlocked tournaments.
/// </summary>
[CreateAssetMenu (menuName = "Neon Soccer/Tournaments/Tournaments Progression")]
public class TournamentsProgressionModule : Module {
    /// <summary>
    /// Manager of the cards progression.
    /// </summary>
    public CardsProgressionModule cardsProgression;
    /// <summary>
    /// The tournaments database.
    /// </summary>
    public TournamentsDatabase tournamentsDatabase;

    /// <summary>
    /// The cards progression module.
    /// </summary>
    public CardsProgressionModule cardsProgressionModule;

    /// <summary>
    /// The tutorial passed.
    /// </summary>
    public bool tutorialPassed;

    /// <summary>
    /// Tournaments that are already unlocked and the progress of them.
    /// </summary>
    public List<TournamentState> tournamentsStates;

    /// <summary>
    /// The last tournament that has been selected in simple match
    /// </summary>
    public string lastTournamentOpenID;

    /// <summary>
    /// Latched: MatchWon sets it once and never clears it, so the completion reward and analytics
    /// event fire only once per save.
    /// </summary>
    public bool allTournamentsCompleted;

    /// <summary>
    /// Serializable so Unity can show and store the list of states on this asset.
    /// </summary>
    [System.Serializable]
    public class TournamentState {
        public string id;
        public int numberOfWonMatches;
        public int lastTimelineIndex;
        public bool viewed = false;

        public TournamentState(string id, int numberOfWonMatches, int lastTimelineIndex, bool viewed) {
            this.id = id;
            this.numberOfWonMatches = numberOfWonMatches;
            this.lastTimelineIndex = lastTimelineIndex;
            this.viewed = viewed;
        }
    }

    #region Module
    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init() {
        // Starts with no unlocked tournaments. The tutorial tournament is unlocked through
        // SetDefaultData, not here.
        tournamentsStates = new List<TournamentState>();

        tutorialPassed = false;
        lastTournamentOpenID = string.Empty;
        allTournamentsCompleted = false;
    }

    /// <summary>
    /// Overwrites data with the SavedGame.
    /// </summary>
    public override void OverwriteData() {
        // Cleared first so that loading twice does not duplicate states.
        tournamentsStates.Clear();
        for (int i = 0; i < savedGame.unlockedTournamentsSG.Count; i++) {
            GameState.TournamentStateSG tsSG = savedGame.unlockedTournamentsSG[i];

            TournamentState ts = new TournamentState(tsSG.id, tsSG.numberOfWonMatches, tsSG.lastTimelineIndex, tsSG.viewed);
            tournamentsStates.Add(ts);
        }

        lastTournamentOpenID = savedGame.lastTournamentOpenID;
        allTournamentsCompleted = savedGame.allTournamentsCompleted;
    }

    /// <summary>
    /// Sets the default data.
    /// </summary>
    /// <param name="savedGame">Saved game.</param>
    public override void SetDefaultData(GameState savedGame)
    {
        // Set first tournament unlocked and all other cards locked
        base.SetDefaultData(savedGame);
        // A new save starts with only the tutorial tournament unlocked, marked as viewed so it
        // does not count as new.
        savedGame.unlockedTournamentsSG.Clear();

        Tournament firstTournament = tournamentsDatabase.tutorialTournament;
        GameState.TournamentStateSG tournamentUnlocked = new GameState.TournamentStateSG(firstTournament.id, 0, 0, true);
        savedGame.unlockedTournamentsSG.Add(tournamentUnlocked);
        // The last opened id points at the first regular tournament, not the tutorial, so the
        // tournaments array needs at least one entry.
        savedGame.lastTournamentOpenID = tournamentsDatabase.tournaments[0].id;
        savedGame.allTournamentsCompleted = false;
    }

    /// <summary>
    /// Updates the saved game data.
    /// </summary>
    public override void UpdateSavedGame() {
        // The save list is rebuilt from scratch each time, so removed states do not linger and
        // states are not added twice.
        savedGame.unlockedTournamentsSG.Clear();

        for (int i = 0; i < tournamentsStates.Count; i ++) {
            GameState.TournamentStateSG tsSG = new GameState.TournamentStateSG(tournamentsStates[i].id, tournamentsStates[i].numberOfWonMatches, tournamentsStates[i].lastTimelineIndex, tournamentsStates[i].viewed);
            savedGame.unlockedTournamentsSG.Add(tsSG);
        }

        savedGame.lastTournamentOpenID = lastTournamentOpenID;
        savedGame.allTournamentsCompleted = allTournamentsCompleted;
    }
    #endregion

    #region Tournament Methods
    /// <summary>
    /// Tournament viewed.
    /// </summary>
    /// <param name="tournament">Tournament.</param>
    public void TournamentViewed(Tournament tournament) {
        // The tournament must already be unlocked; a missing state is dereferenced here.
        TournamentState ts = GetTournamentStateById(tournament.id);
        ts.viewed = true;
    }

    /// <summary>
    /// Gets the state of the tournament by id.
    /// </summary>
    /// <returns>The tournament state by identifier.</returns>
    /// <param name="tournamentId">Tournament identifier.</param>
    public TournamentState GetTournamentStateById(string tournamentId) {
        TournamentState tournamentState = null;
        for (int i = 0; i < tournamentsStates.Count; i++) {
            // Linear search by id; returns null when the tournament is still locked.
            if (tournamentsStates[i].id == tournamentId) {
                tournamentState = tournamentsStates[i];
                break;
            }
        }

        return tournamentState;
    }

    /// <summary>
    /// Gets if there are new unciewed tournaments.
    /// </summary>
    /// <returns>Weather there are unviewed tournaments or not.</returns>
    public bool AreThereNewTournaments()
    {
        bool unviewed = false;
        for (int i = 0; i < tournamentsStates.Count; i ++)
        {
            // Any unlocked tournament not yet viewed counts as new; an empty list gives false.
            if (!tournamentsStates[i].viewed) {
                unviewed = true;
                break;
            }
        }
        return unviewed;
    }

    /// <summary>
    /// Gets the unviewed tournament.
    /// </summary>
    /// <returns>An unviewed tournament.</returns>
    public Tournament GetUnviewedTournament() {
        Tournament tournament = null;
        for (int i = 0; i < tournamentsStates.Count; i ++) {
            if (!tournamentsStates[i].viewed) {
                // Returns the first unviewed one in unlock order, or null when all are viewed.
                tournament = tournamentsDatabase.GetTournamentByID(tournamentsStates[i].id);
                break;
            }
        }

        return tournament;
    }

    /// <summary>
    /// Returns all unviewed tournaments
    /// </summary>
    /// <returns>The list of unviewed tournaments</returns>
    public List<Tournament> GetUnviewedTournaments() {
        List<Tournament> unviewedTournaments = new List<Tournament>();
        for (int i = 0; i < tournamentsStates.Count; i++) {
            if (!tournamentsStates[i].viewed)
            {
                // GetTournamentByID returns null for an id not in the database, and that null is
                // added as is.
                Tournament tournament = tournamentsDatabase.GetTournamentByID(tournamentsStates[i].id);
                unviewedTournaments.Add(tournament);
            }
        }

        return unviewedTournaments;
    }

    /// <summary>
    /// Sets the player has won a match.
    /// </summary>
    /// <param name="tournamentID">Tournament I.</param>
    public void MatchWon(string tournamentID) {
        // Requires the tournament to be unlocked; the state is used without a null check.
        TournamentState tournamentState = GetTournamentStateById(tournamentID);
        tournamentState.numberOfWonMatches++;

        bool allTournamentsCompleted = IsAllTournamentsCompleted();
        // Checked after the increment, so the winning match that completes the last tournament
        // triggers the reward. The field check keeps it from repeating.
        if (allTournamentsCompleted && !this.allTournamentsCompleted) {
            cardsProgression.AllTournamentsCompleted();
            this.allTournamentsCompleted = true;
            Singleton<AnalyticsManager>.instance.LogAllTournamentsCompleted();
        }
    }

    /// <summary>
    /// Gets the number of matches won in a tournament.
    /// </summary>
    /// <returns>The number of matches won in a tournament.</returns>
    /// <param name="tournamentID">Tournament I.</param>
    public int GetMatchesWonByTournamentID(string tournamentID) {
        TournamentState tournamentState = GetTournamentStateById(tournamentID);
        return tournamentState.numberOfWonMatches;
    }
   
    /// <summary>
    /// Returns the progress in a tournament clamping wins to the last level.
    /// </summary>
    /// <returns>The tournament progress by tournament.</returns>
    /// <param name="tournament">Tournament.</param>
    public int GetTournamentProgressByTournament(Tournament tournament) {
        TournamentState tournamentState = GetTournamentStateById(tournament.id);

        int progress = 0;
        if (tournamentState != null) {
            // Clamped so it stays a valid rewardsByLevel index. For example, with 5 rewards and 7
            // wins it gives 4. A locked tournament gives 0.
            progress = Mathf.Clamp(tournamentState.numberOfWonMatches, 0, tournament.rewardsByLevel.Length - 1);
        }

        return progress;
    }

    /// <summary>
    /// Gets weather all tournaments are completed or not.
    /// </summary>
    /// <returns>All tournaments completed.</returns>
    bool IsAllTournamentsCompleted() {
        bool allTournamentsCompleted = true;
        for (int i = 0; i < tournamentsDatabase.tournaments.Length; i++) {
            // Only the database array is checked, so the tutorial tournament never affects this.
            // An empty array gives true.
            allTournamentsCompleted = allTournamentsCompleted && IsTournamentCompleted(tournamentsDatabase.tournaments[i]);
        }

        return allTournamentsCompleted;
    }

    /// <summary>
    /// Determines whether this instance is tournament completed the specified tournament.
    /// </summary>
    /// <returns><c>true</c> if this instance is tournament completed the specified tournament; otherwise, <c>false</c>.</returns>
    /// <param name="tournament">Tournament.</param>
    public bool IsTournamentCompleted(Tournament tournament) {
        bool completed = false;
        TournamentState tournamentState = GetTournamentStateById(tournament.id);
        if (tournamentState != null) {
            // Completed after one win per reward level. For example, 5 rewards need 5 wins.
            completed = tournamentState.numberOfWonMatches >= tournament.rewardsByLevel.Length;
        }

        return completed;
    }

    /// <summary>
    /// Determines whether this instance is last match for the selected tournament.
    /// </summary>
    /// <returns><c>true</c> if this instance is last match for the selected tournament; otherwise, <c>false</c>.</returns>
    /// <param name="tournament">Tournament.</param>
    public bool IsLastMatch(Tournament tournament) {
        // Because progress is clamped, this also holds once completed. For example, 5 rewards with
        // 6 wins still gives progress 4.
        int progress = GetTournamentProgressByTournament(tournament);
        return progress == tournament.rewardsByLevel.Length - 1;
    }

    /// <summary>
    /// Determines whether this instance is tournament unlocked the specified tournamentId.
    /// </summary>
    /// <returns><c>true</c> if this tournament is already unlocked; otherwise, <c>false</c>.</returns>
    /// <param name="tournamentId">Tournament identifier.</param>
    public bool IsTournamentUnlocked(string tournamentId) {
        TournamentState tournamentState = GetTournamentStateById(tournamentId);
        return tournamentState != null;
    }

    /// <summary>
    /// Determines whether a tournament has been viewed or not.
    /// </summary>
    /// <returns><c>true</c> if this tournament has been viewed; otherwise, <c>false</c>.</returns>
    /// <param name="tournamentId">Tournament identifier.</param>
    public bool IsTournamentViewed(string tournamentId) {
        bool viewed = false;
        TournamentState tournamentState = GetTournamentStateById(tournamentId);
        if (tournamentState != null) {
            viewed = tournamentState.viewed;
        }

        return viewed;
    }

    /// <summary>
    /// Updates the state of all the lockedTournaments depending on our progress in tournaments.
    /// </summary>
    public void UpdateTournamentsStates() {
        for (int i = 0; i < tournamentsDatabase.tournaments.Length; i ++) {
            // Unlock depends only on owning the listed cards. Tournaments are never relocked here,
            // and UnlockTournament ignores ones already unlocked.
            if (cardsProgressionModule.IsOwnedCards(tournamentsDatabase.tournaments[i].cardsToUnlock)) {
                UnlockTournament(tournamentsDatabase.tournaments[i]);
            }
        }
    }

    /// <summary>
    /// Unlocks a locked tournament depending of the quantity of cards we have.
    /// </summary>
    /// <param name="tournamentUnlocked">Tournament unlocked.</param>
    public void UnlockTournament(Tournament tournamentUnlocked) {
        // Check if this is the first time this tournament is unlocked
        TournamentState tournamentState = GetTournamentStateById(tournamentUnlocked.id);
        // Adding only when absent keeps one state per id and preserves existing wins. New states
        // start unviewed, so they count as new tournaments.
        if (tournamentState == null) {
            tournamentState = new TournamentState(tournamentUnlocked.id, 0, 0, false);

            // Add the new tournament to the list of unlocked tournaments
            tournamentsStates.Add(tournamentState);
        }
    }

    /// <summary>
    /// Selects the next timeline before running a tournament match.
    /// This avoids selecting the same timeline twice in a row.
    /// </summary>
    /// <param name="tournament">Tournament.</param>
    public void SelectNextTimeline(Tournament tournament) {
        TournamentState tournamentState = GetTournamentStateById(tournament.id);

        int lastTimelineIndex = 0;
        // A locked tournament uses 0 as the previous index and does not store the new one.
        if (tournamentState != null) {
            lastTimelineIndex = tournamentState.lastTimelineIndex;
        }

        // The integer Range excludes the upper bound, so index is 0 to Length - 1.
        int index = UnityEngine.Random.Range(0, tournament.timelines.Length);
        // A repeat is bumped to the next timeline and wrapped. For example, with 4 timelines and
        // last index 3, a roll of 3 becomes 0.
        if (index == lastTimelineIndex) {
            index++;
            index = index >= tournament.timelines.Length ? 0 : index; 
        }

        tournamentsDatabase.selectedTournamnet = tournament;
        tournamentsDatabase.selectedTimelineIndex = index;

        if (tournamentState != null) {
            tournamentState.lastTimelineIndex = index;
        }
    }

    /// <summary>
    /// Sets the tournament selected.
    /// </summary>
    /// <param name="tournament">Tournament.</param>
    public void TournamentSelected(Tournament tournament) {
        tournamentsDatabase.SelectTournament(tournament);
        // Stored so simple match can reopen this tournament, and written to the save by
        // UpdateSavedGame.
        lastTournamentOpenID = tournament.id;
    }

    /// <summary>
    /// Returns the last tournament that has been selected in simple match
    /// </summary>
    /// <returns>The selected tournament</returns>
    public Tournament GetLastTournamentSelected() {
        return tournamentsDatabase.GetTournamentByID(lastTournamentOpenID);
    }
    #endregion
}
