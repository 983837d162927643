using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings screen for language, graphics quality and mute.
/// </summary>
public class Screen_Settings : AbstractScreen {
    /// <summary>
    /// The player config.
    /// </summary>
    public PlayerConfigModule playerConfig;

    #region GUI References 
    [Header("GUI References")]
    /// <summary>
    /// Language button.
    /// </summary>
    public LanguageButtonUI languageButtonUI;
    
    [Header("Low Graphics")]
    /// <summary>
    /// The text of the low graphics button
    /// </summary>
    public Text lbLowGraphics;
    /// <summary>
    /// The low graphics icon
    /// </summary>
    public Image spLowGraphics;
    /// <summary>
    /// The high graphics icon
    /// </summary>
    public Image spHighGraphics;
    /// <summary>
    /// The low graphics key
    /// </summary>
    private const string KEY_LOW_GRAPHICS = "str_setting_lowGraffics";
    /// <summary>
    /// The high graphics key
    /// </summary>
    private const string KEY_HIGH_GRAPHICS = "str_setting_highGraffics";

    [Header("Volume")]
    /// <summary>
    /// Button used to mute.
    /// </summary>
    public ButtonMute buttonMute;
    #endregion
    
    #region Screen Methods
    /// <summary>
    /// Next language
    /// </summary>
    public void NextLanguage() {
        Singleton<LocalizationManager>.instance.NextLanguage();
        // The language label is refreshed here directly after switching.
        languageButtonUI.UpdateGUI();
    }

    /// <summary>
    /// Swap the low graphics setting
    /// </summary>
    public void LowHighGraphics()
    {
        playerConfig.SwapLowGraphics();
        // Refreshed after the swap so labels reflect the new value.
        UpdateGUI();
    }

    /// <summary>
    /// Set mute enabled or disabled.
    /// </summary>
    public void SetMute() {
        playerConfig.SwapMuted();
        UpdateGUI();
    }

    /// <summary>
    /// Resets the screen.
    /// </summary>
    public override void ResetScreen()
    {
        languageButtonUI.UpdateGUI();
        UpdateGUI();
    }
    #endregion

    #region GUI Methods
    /// <summary>
    /// Update the low graphics GUI
    /// </summary>
    private void UpdateLowGraphicsGUI()
    {
        // The label shows the option to switch to. While low graphics is selected it reads the
        // high-graphics text, and the other way round.
        lbLowGraphics.text = playerConfig.lowGraphicsSelected ? Singleton<LocalizationManager>.instance.GetLocalizedText(KEY_HIGH_GRAPHICS) : Singleton<LocalizationManager>.instance.GetLocalizedText(KEY_LOW_GRAPHICS);
        // The two icons are always opposite, so exactly one is visible.
        spLowGraphics.gameObject.SetActive(!playerConfig.lowGraphicsSelected);
        spHighGraphics.gameObject.SetActive(playerConfig.lowGraphicsSelected);
    }

    /// <summary>
    /// Update the volume GUI.
    /// </summary>
    private void UpdateVolumeGUI() {
        // The mute button keeps its own copy of the state. It must be pushed here after every
        // change.
        buttonMute.SwapMuted(playerConfig.muted);
    }
    
    /// <summary>
    /// Update GUI
    /// </summary>
    private void UpdateGUI()
    {
        UpdateLowGraphicsGUI();
        UpdateVolumeGUI();
    }
    #endregion
}
