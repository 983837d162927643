/*
 * Asset holding localization keys for a notification's title and body, plus its ID. The texts are
 * resolved in the current language each time they are read.
 */
using UnityEngine;

public class Notification : ScriptableObject {

    public string strTitleKey;
    public string strBodyKey;
    public int notificationID;

    public string GetTitle()
    {
        return LocalizationManager.instance.GetLocalizedText(strTitleKey);
    }

    public string GetBody()
    {
        return LocalizationManager.instance.GetLocalizedText(strBodyKey);
    }
    
}
