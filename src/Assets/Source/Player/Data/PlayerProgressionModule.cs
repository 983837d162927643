/*
 * Tracks player level and total experience, loaded from and written to the saved game. GainEXP
 * adds experience, levels up while the running total reaches the threshold, and then raises
 * OnExperienceGained.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Player/Player Progression Module")]
public class PlayerProgressionModule : Module
{
  public static event System.Action OnExperienceGained;

  [Header("Progression")]
  public int level;
  public int exp;
  public int expToNextLevel;
  public int coolLevel;
  const int constantMultiplier = 120;

  public override void Init()
  {
  }

  public override void OverwriteData()
  {
    this.level = this.savedGame.playerProgressionSG.level;
    this.exp = this.savedGame.playerProgressionSG.exp;

    this.expToNextLevel = this.GetExperienceForNextLevel();
  }

  public override void UpdateSavedGame()
  {
    this.savedGame.playerProgressionSG.level = this.level;
    this.savedGame.playerProgressionSG.exp = this.exp;
  }

  public override void SetDefaultData(GameState savedGame)
  {
    base.SetDefaultData(savedGame);
    this.savedGame.playerProgressionSG.SetDefaultValues();
  }

  public void GainEXP (int expGained)
  {
    this.exp += expGained;
    this.CheckExperience();
    this.FireExperienceGained();
  }

  int GetExperienceForNextLevel()
  {
    // The threshold grows with the square of the level: level 2 needs 480 total experience and
    // level 3 needs 1080.
    return level * level * constantMultiplier;
  }

  void CheckExperience ()
  {
    // exp is not reduced on level-up, so one large gain can pass several thresholds: at level 2
    // with 1100 exp, the loop reaches level 4, whose threshold is 1920.
    while (this.exp >= this.expToNextLevel)
    {
      this.UploadLevel();
    }
  }

  void UploadLevel()
  {
    this.level++;
    this.expToNextLevel = this.GetExperienceForNextLevel();
  }

  void FireExperienceGained ()
  {
    if (PlayerProgressionModule.OnExperienceGained != null)
    {
      PlayerProgressionModule.OnExperienceGained();
    }
  }
}
