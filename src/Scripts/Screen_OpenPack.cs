/*
 * Pack-opening screen that hands a pack's cards and its video card to the flip popup, and
 * refreshes the booster info when the screen is reset.
 */
using UnityEngine;

public class Screen_OpenPack : AbstractScreen 
{
    public PopUp_OpenPack flipCardZone;
    public PacksInfoUI boostersInfoUI;

    [Header("Tutorial References")]
    public Transform openPackZone;
    public Transform boostersAvailables;
    public Transform openPacksBackButton;
    public GameObject openPacksFade;

    public void GoToPopupOpenPack(NumberedCard[] cardsInPack, NumberedCard videoCard)
    {
        flipCardZone.Show(cardsInPack, videoCard);
    }

    public override void ResetScreen()
    {
        boostersInfoUI.UpdateGUI();
    } 
}
