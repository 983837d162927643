/*
 * Manages one slot position of the album across all pages. PlaceCard instantiates one card view
 * per distinct card ID for this slot. ShowPage activates only the cards on the given page and
 * shows either that card's text, copy count and new-card exclamation or, for an empty slot, the
 * placeholder number. placedCardIndex records which card is shown so CheckNewCards and ShowDetails
 * can act on it, and the per-page queries let Album decide page-turn effects and the next-page
 * exclamation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AlbumEntryUI : MonoBehaviour, IPointerClickHandler {
    private List<AlbumCardUI> placedCards;
    /// <summary>
    /// Index in placedCards of the card on the page last shown, or -1 when that slot is empty
    /// there.
    /// </summary>
    private int placedCardIndex;

    private CardsProgressionModule cardsProgressionModule;
    public Screen_Album screenAlbum;
    private Album album;

    [Header("Available Cards")]
    public GameObject cardsAmountSticker;
    public Text lbCardsAmount;
    public GameObject cardParent;
    public AlbumCardUI albumCardPrefab;
    public Text lbNotAvailableNumber;

    [Header("Card Text")]
    public CardText cardText;

    [Header("Exclamation")]
    public ExclamationNew newCardExclamation;

    public void Init(Album album)
    {
        this.album = album;

        placedCards = new List<AlbumCardUI>();
        placedCardIndex = -1;
    }

    public void PlaceCard(CardCollectionEntry cardCollectionEntry, int page, int entryIndex, int cardsAmount)
    {
        bool cardAlreadyPlaced = false;
        // Duplicates are detected by card ID, so placing the same card again, as Album does on
        // every card addition, leaves the existing view as it is.
        for(int i=0; i<placedCards.Count; i++)
        {
            if(placedCards[i].GetCard().cardID == cardCollectionEntry.card.cardID)
            {
                cardAlreadyPlaced = true;
                break;
            }
        }

        if (!cardAlreadyPlaced)
        {
            AlbumCardUI albumCard = Instantiate(albumCardPrefab, cardParent.transform);
            albumCard.transform.localPosition = Vector3.zero;
            albumCard.transform.localScale = Vector3.one;
            albumCard.transform.localRotation = Quaternion.identity;

            albumCard.Init(cardCollectionEntry, page);

            placedCards.Add(albumCard);
        }
    }

    public void ShowPage(int page, string entryNumber)
    {
        cardText.gameObject.SetActive(false);
        placedCardIndex = -1;
        for (int i=0; i<placedCards.Count; i++)
        {
            // If several placed cards share this page, the last one becomes placedCardIndex.
            bool show = placedCards[i].GetPage() == page;
            placedCards[i].gameObject.SetActive(show);
            if (show)
                placedCardIndex = i;
        }

        if(placedCardIndex >= 0)
        {
            NumberedCard card = placedCards[placedCardIndex].GetCard();
            cardText.UpdateGUI(card);
            cardText.gameObject.SetActive(true);
            lbNotAvailableNumber.gameObject.SetActive(false);

            int amountCards = placedCards[placedCardIndex].GetAmountCards();
            // The sticker only appears for two or more copies, for example "X3" for three.
            cardsAmountSticker.SetActive(amountCards > 1);
            if(amountCards > 1)
                lbCardsAmount.text = "X" + amountCards;

            if (placedCards[placedCardIndex].IsNewCard())
                newCardExclamation.Show();
        }
        else
        {
            cardsAmountSticker.SetActive(false);
            cardText.gameObject.SetActive(false);
            lbNotAvailableNumber.gameObject.SetActive(true);

            newCardExclamation.gameObject.SetActive(false);
        }

        // The placeholder number is set even when its label is hidden.
        lbNotAvailableNumber.text = entryNumber;
    }

    public void CheckNewCards()
    {
        // A visible exclamation means the shown card was new when the page was displayed, so this
        // sets that card's viewed flag.
        if(newCardExclamation.gameObject.activeSelf)
        {
            newCardExclamation.Viewed();
            placedCards[placedCardIndex].Viewed();
        }
    }

    public bool AreThereNewCardsOnPage(int page)
    {
        bool otherPageCard = false;
        for(int i=0; i<placedCards.Count; i++)
        {
            if(placedCards[i].GetPage() == page && placedCards[i].IsNewCard())
            {
                otherPageCard = true;
                break;
            }
        }

        return otherPageCard;
    }

    public bool IsFilled(int page)
    {
        bool isFilled = false;
        for (int i = 0; i < placedCards.Count; i++)
        {
            if (placedCards[i].GetPage() == page)
            {
                isFilled = true;
                break;
            }
        }

        return isFilled;
    }

    public void ShowDetails()
    {
        if(placedCardIndex >= 0)
        {
            NumberedCard card = placedCards[placedCardIndex].GetCard();
            album.ShowCardDetails(card);
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
       
    }
}
