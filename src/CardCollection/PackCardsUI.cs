/*
 * Drag handler for the pack graphic. When a drag ends with the pack inside the open zone, it
 * consumes one owned pack, generates its cards, adds them to the collection and passes them, with
 * a video card, to the open-pack screen; otherwise the pack snaps back. Start registers the touch
 * callbacks and captures the starting local position used for resets.
 */
using UnityEngine;

public class PackCardsUI : MonoBehaviour
{
    public CardsProgressionModule cardsProgression;
    public TouchControllerVelocity touchController;
    public OpenPackZoneUI openPackZoneUI;
    public Screen_OpenPack screen_openPack;

    public PacksInfoUI packsInfoUI;
    private Vector3 initPosition;

    private void Start()
    {
        touchController.Init(OnBeginDragCallback, OnDragEndCallback);
        initPosition = transform.localPosition;
    }

    private void ResetPosition()
    {
        transform.localPosition = initPosition;
        touchController.Stop();
    }

    private void OnBeginDragCallback()
    {
        // Back navigation stays blocked for the whole drag; only the miss branch below re-enables
        // it.
        Backbutton.instance.Disable();
    }

    private void OnDragEndCallback()
    {
        if(openPackZoneUI.IsPackInZone())
        {
            // PopPackage removes the pack before its cards are generated, so UpdateGUI below shows
            // the reduced count.
            Pack pack = cardsProgression.PopPackage();
            NumberedCard videoCard = cardsProgression.GetVideoCard();
            NumberedCard[] cards = pack.GenerateCards();
            cardsProgression.AddCards(cards);
            screen_openPack.GoToPopupOpenPack(cards, videoCard);

            ResetPosition();
        }
        else
        {
            ResetPosition();
            Backbutton.instance.Enable();
        }

        packsInfoUI.UpdateGUI();
        // Clears the zone flag so the next drag does not inherit it.
        openPackZoneUI.Reset();
    }
}
