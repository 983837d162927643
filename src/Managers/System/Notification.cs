using UnityEngine;

public class Notification : ScriptableObject {

    public string strTitleKey;
    public string strBodyKey;
    public int notificationID;

    public string GetTitle()
    {
        string notif = LocalizationManager.instance.GetLocalizedText(strTitleKey);
        return notif;
    }

    public string GetBody()
    {
        string notif = LocalizationManager.instance.GetLocalizedText(strBodyKey);
        return notif;
    }
    
}
