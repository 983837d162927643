using System.IO;
using UnityEngine;
using NeonSoccer;

/// <summary>
/// Stores the data of a tournament.
/// </summary>
[CreateAssetMenu (menuName = "Neon Soccer/Tournaments/Tournament")]
public class Tournament : ScriptableObject {
    /// <summary>
    /// The path of the visual and gameplay configuration folders.
    /// </summary>
    private const string PATH_VISUAL_CONFIGURATION = "Tournaments/VisualConfiguration";
    /// <summary>
    /// Resource folders for the two config types; each config is looked up by its name inside them.
    /// </summary>
    private const string PATH_GAMEPLAY_CONFIGURATION = "Tournaments/GameplayConfiguration";

    /// <summary>
    /// The identifier.
    /// </summary>
    public string id;
    /// <summary>
    /// The name of the tournament.
    /// </summary>
    public string tournamentName;
    /// <summary>
    /// The name of the goalkeeper .
    /// </summary>
    public string goalkeeperName;

    /// <summary>
    /// The key tournament completed.
    /// </summary>
    public string keyTournamentCompleted;
    /// <summary>
    /// The key tournament not completed.
    /// </summary>
    public string keyTournamentNotCompleted;
    /// <summary>
    /// The tournament number.
    /// </summary>
    public int tournamentNumber;

    /// <summary>
    /// The cards to unlock when tournament is completed
    /// </summary>
    public NumberedCard[] cardsToUnlock;
    /// <summary>
    /// Stores the name of the visual configuration.
    /// </summary>
    public string visualConfigurationName;
    /// <summary>
    /// Stores the name of the gameplay configuration.
    /// </summary>
    public string gameplayConfigurationName;
    #region Rewards
    /// <summary>
    /// The rewards by level.
    /// </summary>
    [Header("Rewards")]
    public Reward[] rewardsByLevel;
    /// <summary>
    /// The reward tournament.
    /// </summary>
    public Reward rewardTournament;
    /// <summary>
    /// The reward match after complete tournament.
    /// </summary>
    public Reward rewardMatchAfterComplete;
    /// <summary>
    /// The multiplier.
    /// </summary>
    public float multiplier;
    /// <summary>
    /// The formatted multiplier.
    /// </summary>
    public string formattedMultiplier;
    /// <summary>
    /// The multiplier title key.
    /// </summary>
    public string multiplierTitleKey;
    /// <summary>
    /// The won match reward title.
    /// </summary>
    public string wonMatchRewardTitle;
    #endregion

    #region Gameplay
    [Header("Gameplay")]
    /// <summary>
    /// The ball defender.
    /// </summary>
    public BallClashConfig ballDefender;
    /// <summary>
    /// The ball goalkeeper.
    /// </summary>
    public BallClashConfig ballGoalkeeper;
    /// <summary>
    /// Energy player has in gameplay.
    /// </summary>
    public EnergyConfig energyConfig;
    /// <summary>
    /// One timeline is picked per match by SelectNextTimeline, avoiding the previous pick.
    /// </summary>
    public GameplayTimeline[] timelines;
    /// <summary>
    /// The real time that the match takes.
    /// </summary>
    public float matchRealTime;
    #endregion

    /// <summary>
    /// Gets the reward by tournament progress.
    /// </summary>
    /// <returns>The reward by tournament progress.</returns>
    /// <param name="tournamentProgress">Tournament progress.</param>
    /// <param name="tournamentCompleted">If set to <c>true</c> tournament completed.</param>
    public Reward GetRewardByTournamentProgress(int tournamentProgress, bool tournamentCompleted) {
        Reward reward = null;
        // Once completed, every match gives the same after-complete reward, whatever the progress.
        if (tournamentCompleted) {
            reward = rewardMatchAfterComplete;
        } else {
            // tournamentProgress must be 0 to rewardsByLevel.Length - 1. The clamped progress from
            // the progression module fits that.
            reward = rewardsByLevel[tournamentProgress];
        }
        return reward;
    }

    /// <summary>
    /// Get's the tournament visual configuration resource path
    /// </summary>
    /// <returns>Returns the visual configuration resource path</returns>
    public string GetVisualConfigurationPath() {
        // For example, a name of Cup1 gives Tournaments/VisualConfiguration plus Cup1, joined with
        // the platform separator.
        return Path.Combine(PATH_VISUAL_CONFIGURATION, visualConfigurationName);
    }

    /// <summary>
    /// Get's the tournament gameplay configuration resource path
    /// </summary>
    /// <returns>Returns the gameplay configuration resource path</returns>
    public string GetGameplayConfigurationPath() {
        return Path.Combine(PATH_GAMEPLAY_CONFIGURATION, gameplayConfigurationName);
    }

    /// <summary>
    /// Gets the localized tournament completed.
    /// </summary>
    /// <returns>The localized tournament completed.</returns>
    public string GetLocalizedTournamentCompleted() {
        return Singleton<LocalizationManager>.instance.GetLocalizedText(keyTournamentCompleted);
    }

    /// <summary>
    /// Gets the localized tournament not completed.
    /// </summary>
    /// <returns>The localized tournament not completed.</returns>
    public string GetLocalizedTournamentNotCompleted() {
        return Singleton<LocalizationManager>.instance.GetLocalizedText(keyTournamentNotCompleted);
    }
}
