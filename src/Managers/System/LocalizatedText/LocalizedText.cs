/*
 * UI `Text` component that shows the localized string for its key. It refreshes when enabled and
 * whenever `LocalizationManager` raises `OnLocalize`.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour {

    public Text text;
    public string key;

    void OnEnable () 
    {
        LocalizationManager.OnLocalize += OnLocalize;
        OnLocalize();
    }
    void OnDisable () 
    {
        // Unsubscribing keeps the static event from calling disabled or destroyed components.
        LocalizationManager.OnLocalize -= OnLocalize;
    }

    /// <summary>
    /// Unity calls `Reset` in the editor when the component is added, which fills in `text`.
    /// </summary>
    void Reset () 
    {
        text = GetComponent<Text>();
    }

    void OnLocalize () 
    {
        text.text = LocalizationManager.instance.GetLocalizedText(key);
    }

}
