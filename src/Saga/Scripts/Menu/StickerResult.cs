/*
 * Fills a results sticker. The title is looked up as a localization key, while the amount text is
 * shown exactly as passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickerResult : MonoBehaviour
{
    public Text lbTitle;
    public Text lbAmount;

    public void Init(string stickerTitleKey, string stickerContent)
    {
        this.lbTitle.text = Singleton<LocalizationManager>.instance.GetLocalizedText(stickerTitleKey);
        this.lbAmount.text = stickerContent;
    }
}
