/*
 * Popup for one card. Init fills CardInfo and registers Close with Backbutton, and a click
 * anywhere on the popup goes through Backbutton.ExecuteBackButton rather than hiding it directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardDetails : MonoBehaviour, IPointerClickHandler {
    public CardInfo cardInfo;

    public void Init(NumberedCard card)
    {
        Singleton<Backbutton>.instance.AddAction(Close);
        cardInfo.Init(card);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Singleton<Backbutton>.instance.ExecuteBackButton();
    }

    void Close()
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_BUTTON_CLICK);
        gameObject.SetActive(false);
    }
}
