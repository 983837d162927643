using UnityEngine;

/// <summary>
/// Stores the visual configuration of a tournament.
/// </summary>
[CreateAssetMenu (menuName = "Neon Soccer/Tournaments/Tournament Visual Config")]
public class TournamentVisualConfig : ScriptableObject, IAsyncResource {
    /// <summary>
    /// The tournament.
    /// </summary>
    public Tournament tournament;
    /// <summary>
    /// Tournament image.
    /// </summary>
    public Sprite tournamentImage;
    /// <summary>
    /// Tournament thumbnail.
    /// </summary>
    public Sprite tournamentThumbnail;

    #region IAsyncResource implementation
    /// <summary>
    /// Only the first visual config loaded for a tournament is registered; later ones for the same
    /// tournament are ignored.
    /// </summary>
    public void ResourceLoaded() {
        if (Singleton<References>.instance.GetTournamentVisualConfigByTournament(tournament) == null) {
            Singleton<References>.instance.AddTournamentVisualConfiguration(this);          
        }
    }
    #endregion
}
