using UnityEngine;

/// <summary>
/// Stores the gameplay configuration of a tournament.
/// </summary>
[CreateAssetMenu (menuName = "Neon Soccer/Tournaments/Tournament Gameplay Config")]
public class TournamentGameplayConfig : ScriptableObject, IAsyncResource {
    /// <summary>
    /// The tournament.
    /// </summary>
    public Tournament tournament;
    /// <summary>
    /// The prefab used for goalkeeper success animation.
    /// </summary>
    public GameObject goalkeeperSuccessPrefab;
    /// <summary>
    /// The prefab used for goalkeeper failure animation.
    /// </summary>
    public GameObject goalkeeperFailurePrefab;
    /// <summary>
    /// The prefab used for clash goalkeeper animation.
    /// </summary>
    public GameObject clashGoalkeeperPrefab;
    /// <summary>
    /// The prefab used for versus animation.
    /// </summary>
    public GameObject versusPrefab;
    /// <summary>
    /// Gameplay goalkeeper sprite.
    /// </summary>
    public Sprite spGoalkeeperGameplay;

    #region IAsyncResource implementation
    public void ResourceLoaded() {
        // Registers this config only if none exists for its tournament, so the first config loaded
        // for a tournament wins and later duplicates are ignored. Without the check, a tournament
        // could end up with two entries.
        if (Singleton<References>.instance.GetTournamentGameplayConfigByTournament(tournament) == null) {
            Singleton<References>.instance.AddTournamentGameplayConfiguration(this);          
        }
    }
    #endregion
}
