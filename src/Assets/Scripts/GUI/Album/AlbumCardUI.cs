/*
 * Album view of one collected card: keeps its collection entry and page, shows the collapsed
 * sprite, and exposes the card, its copy count and whether it is new.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumCardUI : MonoBehaviour
{
    private CardCollectionEntry cardCollectionEntry;
    private int page;

    public Image spCollapsedCard;

    public void Init(CardCollectionEntry cardCollectionEntry, int page)
    {
        this.cardCollectionEntry = cardCollectionEntry;
        spCollapsedCard.sprite = GetCard().GetCollapsedCardSprite();
        this.page = page;
    }

    public int GetPage() { return page; }

    public NumberedCard GetCard()
    {
        return cardCollectionEntry.card;
    }

    public int GetAmountCards()
    {
        return cardCollectionEntry.amount;
    }

    public bool IsNewCard()
    {
        return !cardCollectionEntry.viewed;
    }

    /// <summary>
    /// Sets the entry's viewed flag, which IsNewCard reads. AlbumEntryUI calls this once the card
    /// has been shown.
    /// </summary>
    public void Viewed()
    {
        cardCollectionEntry.viewed = true;
    }
}
