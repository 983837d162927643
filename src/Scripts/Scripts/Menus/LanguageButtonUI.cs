/*
 * Labels a button with the current language's localized name; callers must call UpdateGUI after
 * changing the language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageButtonUI : MonoBehaviour {
    [Header("GUI References")]
    public Text lbLanguage;

    public void UpdateGUI() {
        lbLanguage.text = Singleton<LocalizationManager>.instance.GetLocalizedLanguage(Singleton<LocalizationManager>.instance.GetCurrentLanguage());
    }
}
