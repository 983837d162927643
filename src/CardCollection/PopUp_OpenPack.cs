/*
 * Runs the pack-opening popup. It lays out face-down ReverseCard slots for the drawn cards plus an
 * extra video card, checks when every slot is flipped, and tears the view down afterwards. Show
 * plays the booster animation and sound and blocks back navigation, while ShowCardsNoBooster only
 * sends a different animator trigger; both end in Init. Init records how many slots are in use,
 * and Hide and CheckState depend on that count. Static events fire when Show runs and when the
 * popup is hidden.
 */
using System;
using UnityEngine;

public class PopUp_OpenPack : MonoBehaviour
{
    public static event Action OnFlippingCardsEnd;
    public static event Action OnShowFlippedCards;

    private const string SHOW_CARDS_TRIGGER = "SHOW_CARDS";
    private const string SHOW_CARDS_NO_BOOSTER_TRIGGER = "SHOW_CARDS_NO_BOOSTER";

    public CardsProgressionModule cardsProgression;

    public AlbumCardSprite albumCardSpritePrefab;
    public ReverseCard[] reversedCards;
    public ReverseCard reversedVideoCard;

    public Camera cam;

    public AnimationCurve alphaCurveBackFace;
    public AnimationCurve alphaCurveFrontFace;

    public Animator animator;

    public GameObject booster;
    public GameObject boosterOpened;

    private int numCards;

    public UI_FlippingCards uiFlippingCards;

    public void Hide()
    {
        this.uiFlippingCards.gameObject.SetActive(false);
        cam.gameObject.SetActive(false);
        // Rebind returns the animator to its default state so the next Show starts from the
        // beginning.
        animator.Rebind();

        // Only the slots filled by the last Init are reset.
        for (int i = 0; i < this.numCards; i++)
        {
            reversedCards[i].ResetValues();
        }

        reversedVideoCard.ResetValues();
        Backbutton.instance.Enable();

        if (OnFlippingCardsEnd != null)
        {
            OnFlippingCardsEnd.Invoke();
        }
    }

    public void ShowCardsNoBooster(NumberedCard[] cards, NumberedCard videoCard)
    {
        cam.gameObject.SetActive(true);
        animator.SetTrigger(SHOW_CARDS_NO_BOOSTER_TRIGGER);

        this.Init(cards, videoCard);
    }

    public void Show(NumberedCard[] cardsInPack, NumberedCard videoCard)
    {
        cam.gameObject.SetActive(true);
        animator.SetTrigger(SHOW_CARDS_TRIGGER);
        OpenPack(cardsInPack, videoCard);
        Backbutton.instance.Disable();

        if (OnShowFlippedCards != null)
        {
            OnShowFlippedCards.Invoke();
        }
    }

    private void OpenPack(NumberedCard[] cardsInPack, NumberedCard videoCard)
    {
        AudioController.instance.PlayFX(AudioFX.AudioFXType.FX_OPEN_BOOSTER, false);
        this.Init(cardsInPack, videoCard);  
    }

   

    public void CheckState()
    {
        bool allFlipped = true;
        // Slots past numCards are ignored; with zero cards allFlipped stays true and
        // FlippingFinished is called at once.
        for (int i = 0; i < this.numCards; i++)
        {
            allFlipped = allFlipped && reversedCards[i].IsFlipped();
        }
        
        if (allFlipped)
        {
            uiFlippingCards.FlippingFinished();
        }
    }

    private void Init(NumberedCard[] cards, NumberedCard videoCard)
    {
        this.uiFlippingCards.gameObject.SetActive(true);

        numCards = cards.Length;
        // All slots are hidden first so slots used by a larger earlier pack do not stay visible.
        for (int i = 0; i < reversedCards.Length; i++)
        {
            reversedCards[i].gameObject.SetActive(false);
        }

        // cards must not outnumber reversedCards, or indexing past the array throws.
        for (int i = 0; i < cards.Length; i++)
        {
            reversedCards[i].gameObject.SetActive(true);
            SetupReversedCard(cards[i], reversedCards[i]);

        }

        // The video card is set up even when it is hidden; it is shown only if a rewarded video is
        // available now.
        bool videoCardIsActive = AdsManager.instance.IsVideoRewardedAvailable();
        reversedVideoCard.SetActive(videoCardIsActive);
        SetupReversedCard(videoCard, reversedVideoCard);
    }

    private void SetupReversedCard(NumberedCard card, ReverseCard reversedCard)
    {
        // Each setup instantiates a new AlbumCardSprite, which ReverseCard receives along with
        // this popup, the card and the camera's right axis.
        AlbumCardSprite cardSpriteInstance = Instantiate(albumCardSpritePrefab);
        bool isNewCard = cardsProgression.IsNewCard(card);
        cardSpriteInstance.Init(card, isNewCard);
        reversedCard.Init(this, cardSpriteInstance, card, cam.transform.right, alphaCurveBackFace, alphaCurveFrontFace);
    }

    public void GiveExtraCard(NumberedCard card)
    {
        cardsProgression.AddCards(card);
    }
}
