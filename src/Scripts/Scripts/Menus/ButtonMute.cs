/*
 * Shows the mute state on a button: a tinted icon and the muted label while muted, and a white
 * icon and the volume label otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMute : MonoBehaviour {
    private const string KEY_VOLUME = "str_setting_volume";
    private const string KEY_MUTE = "str_setting_muted";

    public Color disabledColor;
    public Image spIcon;
    public Text lbVolume;
    bool muted;

    /// <summary>
    /// The label is redrawn on language changes only while the button is enabled, because OnDisable
    /// removes the handler.
    /// </summary>
    void OnEnable () {
        LocalizationManager.OnLocalize += OnLocalize;
    }
    
    void OnDisable () {
        LocalizationManager.OnLocalize -= OnLocalize;
    }
    
    /// <summary>
    /// This does not toggle: it stores the state the caller passes and redraws.
    /// </summary>
    public void SwapMuted (bool muted) {
        this.muted = muted;
        UpdateGUI ();
    }
    
    private void UpdateGUI () {
        spIcon.color = muted ? disabledColor : Color.white;
        lbVolume.text = muted ? Singleton<LocalizationManager>.instance.GetLocalizedText(KEY_MUTE) : Singleton<LocalizationManager>.instance.GetLocalizedText(KEY_VOLUME);
    }

    void OnLocalize () {
        UpdateGUI ();
    }
}
