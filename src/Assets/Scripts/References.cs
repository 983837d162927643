/*
 * Scene singleton that holds a few scene references plus two runtime lists of tournament
 * configurations, one visual and one gameplay. Other code fills the lists through the `Add`
 * methods and looks entries up by tournament ID. Both lists are created in `Start`, so an `Add`
 * call before `Start` throws a NullReferenceException.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class References : Singleton<References> {

    public GameObject tutorialGameplay;
    public GameObject tutorialMenu;
    public SpriteAtlas uiMainMenuAtlas;

    public List<TournamentVisualConfig> tournamentsVisualConfigurations {get;private set;}
    public List<TournamentGameplayConfig> tournamentsGameplayConfigurations {get;private set;}

	// Use this for initialization
	void Start () {
        tournamentsVisualConfigurations     = new List<TournamentVisualConfig>();
        tournamentsGameplayConfigurations   = new List<TournamentGameplayConfig>();
    }

    public void AddTournamentVisualConfiguration(TournamentVisualConfig tournamentVisualConfig) {
        tournamentsVisualConfigurations.Add(tournamentVisualConfig);
    }

    public void AddTournamentGameplayConfiguration(TournamentGameplayConfig tournamentGameplayConfig) {
        tournamentsGameplayConfigurations.Add(tournamentGameplayConfig);
    }

    /// <summary>
    /// The loop does not stop at a match. If several configurations share an ID, the last one wins,
    /// and the result is null when none matches.
    /// </summary>
    public TournamentVisualConfig GetTournamentVisualConfigByTournament(Tournament tournament) {
        TournamentVisualConfig tournamentConfiguration = null;
        for (int i=0; i<tournamentsVisualConfigurations.Count; i++) {
            if (tournamentsVisualConfigurations[i].tournament.id == tournament.id) {
                tournamentConfiguration = tournamentsVisualConfigurations[i];
            }
        }
        return tournamentConfiguration;
    }

    /// <summary>
    /// Same lookup rule as the visual version: the last match wins, or null if none.
    /// </summary>
    public TournamentGameplayConfig GetTournamentGameplayConfigByTournament(Tournament tournament) {
        TournamentGameplayConfig tournamentConfiguration = null;
        for (int i=0; i<tournamentsGameplayConfigurations.Count; i++) {
            if (tournamentsGameplayConfigurations[i].tournament.id == tournament.id) {
                tournamentConfiguration = tournamentsGameplayConfigurations[i];
            }
        }
        return tournamentConfiguration;
    }
}
