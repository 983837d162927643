/*
 * Holds player settings: language, COPPA consent, tutorial flags, ads, graphics quality and mute.
 * OverwriteData loads them from the saved game and then applies the graphics choice;
 * UpdateSavedGame copies them back. Consent and tutorial passes are also written to PlayerPrefs,
 * and passing the menu tutorial forces a save through DataManager. Init records the startup screen
 * resolution, which is the size restored when low graphics is turned off.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Player/Player Config")]
public class PlayerConfigModule : Module
{
  public const string KEY_COPPA_ACCEPTED = "key_coppa_accepted";
  public const string KEY_GAME_TUTORIAL_PASSED = "key_game_tutorial_passed";
  public const string KEY_MENU_TUTORIAL_PASSED = "key_menu_tutorial_passed";
  private const float REDUCE_FACTOR = 0.5f;

  public Language selectedLanguage;
  public bool coppaAccepted;
  public bool gameTutorialPassed;
  public bool menuTutorialPassed;
  public bool adsEnabled;

  [Header("Graphics settings")]
  public bool lowGraphicsSelected;
  /// <summary>
  /// Guards against halving the resolution a second time while low graphics stays on.
  /// </summary>
  bool resolutionReduced;
  int screenWidth;
  int screenHeight;

  [Header("Volume Settings")]
  public bool muted;

  public override void Init ()
  {
    // Captured once here as the full resolution that CheckQualityConfig restores.
    this.screenWidth = Screen.currentResolution.width;
    this.screenHeight = Screen.currentResolution.height;
    this.resolutionReduced = false;

    this.adsEnabled = true;
    this.coppaAccepted = false;
  }

  public override void OverwriteData ()
  {
    this.gameTutorialPassed = this.savedGame.playerConfigSG.gameTutorialPassed;
    this.menuTutorialPassed = this.savedGame.playerConfigSG.menuTutorialPassed;
    this.coppaAccepted = this.savedGame.playerConfigSG.coppaAccepted;
    this.lowGraphicsSelected = this.savedGame.playerConfigSG.lowGraphicsSelected;
    this.muted = this.savedGame.playerConfigSG.muted;
    this.adsEnabled = this.savedGame.playerConfigSG.adsEnabled;
    this.selectedLanguage = this.savedGame.playerConfigSG.language;

    this.CheckQualityConfig();
  }

  public override void SetDefaultData(GameState savedGame)
  {
    base.SetDefaultData(savedGame);
    this.gameTutorialPassed = false;
    this.menuTutorialPassed = false;
    this.lowGraphicsSelected = false;
    this.muted = false;
    this.adsEnabled = true;
    this.selectedLanguage = Language.en;
    this.coppaAccepted = false;
  }

  public override void UpdateSavedGame()
  {
    this.savedGame.playerConfigSG.gameTutorialPassed = this.gameTutorialPassed;
    this.savedGame.playerConfigSG.menuTutorialPassed = this.menuTutorialPassed;
    this.savedGame.playerConfigSG.coppaAccepted = this.coppaAccepted;
    this.savedGame.playerConfigSG.lowGraphicsSelected = this.lowGraphicsSelected;
    this.savedGame.playerConfigSG.muted = this.muted;
    this.savedGame.playerConfigSG.adsEnabled = this.adsEnabled;
    this.savedGame.playerConfigSG.language = this.selectedLanguage;
  }

  public void SetSelectedLanguage (Language selectedLanguage)
  {
    this.selectedLanguage = selectedLanguage;
    // Copies every setting to the saved game, not only the language.
    this.UpdateSavedGame();
  }

  public void AcceptCOPPA()
  {
    // Only PlayerPrefs and the field change here; the saved game picks up the flag on the next
    // UpdateSavedGame.
    PlayerPrefs.SetInt(PlayerConfigModule.KEY_COPPA_ACCEPTED, 1);
    this.coppaAccepted = true;
  }

  public void PassGameTutorial ()
  {
    PlayerPrefs.SetInt(PlayerConfigModule.KEY_GAME_TUTORIAL_PASSED, 1);
    this.gameTutorialPassed = true;
    
    Singleton<AnalyticsManager>.instance.LogTutorialGameplayPassed();
  }

  public void PassMenuTutorial()
  {
    PlayerPrefs.SetInt(PlayerConfigModule.KEY_MENU_TUTORIAL_PASSED, 1);
    this.menuTutorialPassed = true;

    // Writes and saves at once; CardsProgressionModule.UpdateSavedGame skips card data until both
    // tutorial flags are true.
    Singleton<DataManager>.instance.UpdateSavedGame();
    Singleton<DataManager>.instance.SaveData();

    Singleton<AnalyticsManager>.instance.LogTutorialMenuPassed();
  }

#region QUALITY_SETTINGS

  public void CheckQualityConfig()
  {
    // Halves both dimensions in fullscreen, so 1920x1080 becomes 960x540. If the resolution is
    // already reduced, nothing happens. When low graphics is off, the Init-time size is set again
    // even if it was never reduced.
    if (this.lowGraphicsSelected && !this.resolutionReduced)
    {
      // Reduce resolution
      int reduceWidth = (int)(Screen.currentResolution.width * REDUCE_FACTOR);
      int reduceHeight = (int)(Screen.currentResolution.height * REDUCE_FACTOR);

      Screen.SetResolution(reduceWidth, reduceHeight, true);

      this.resolutionReduced = true;
    }
    else if (!this.lowGraphicsSelected)
    {
      this.resolutionReduced = false;

      // Restore resolution
      Screen.SetResolution(this.screenWidth, this.screenHeight, true);
    }
  }

  public void SwapLowGraphics()
  {
    this.lowGraphicsSelected = !this.lowGraphicsSelected;
    this.CheckQualityConfig();
  }

#endregion QUALITY_SETTINGS

#region VOLUME_SETTINGS

  public void SwapMuted()
  {
    this.muted = !this.muted;
    // Flips the flag, then asks the AudioController to re-check its volume configuration.
    Singleton<AudioController>.instance.CheckVolumeConfig();
  }

#endregion VOLUME_SETTINGS

#region ADS

  public void DisableAds()
  {
    // Only the field changes; it reaches the saved game on the next UpdateSavedGame.
    this.adsEnabled = false;
  }

  #endregion ADS

#region UTILS

  public bool IsTutorial()
  {
    // True until both tutorials have been passed.
    return !this.gameTutorialPassed || !this.menuTutorialPassed;
  }

#endregion
}
