/*
 * Numbered collectible card that adds display data, a prefab and a rarity to Card. Weight, rarity
 * name and color all come from the shared CardRarity, so every card of one rarity is drawn with
 * the same weight.
 */
using UnityEngine;

public class NumberedCard : Card
{
    private const string PATH_COLLAPSED_SPRITES = "Cards/Collapsed";

    [Header("Numbered Card Fields")]
    public int number;
    public string title;
    public string formattedNumberEmptySquare;
    public string formattedNumberCard;
    public string popupBodyKey;

    public GameObject cardPrefab;

    public CardRarity rarity;

    private int totalWeight;

    public string collapsedCardSpriteName;
    /// <summary>
    /// This property is not serialized and stays null until CardsDatabase.UpdateCardsSprites fills
    /// it from the atlas by collapsedCardSpriteName.
    /// </summary>
    public Sprite collapsedCardSprite { get; set; }

    public int GetWeight()
    {
        return rarity.weight;
    }

    public string GetLocalizedRarity()
    {
        return rarity.GetLocalizedRarity();
    }

    public string GetLocalizedTitle()
    {
        // title is passed as a localization key and is not shown directly.
        return LocalizationManager.instance.GetLocalizedText(title);
    }

    public Color GetRarityColor()
    {
        return rarity.textColor;
    }

    public Sprite GetCollapsedCardSprite()
    {
        return this.collapsedCardSprite;
    }
}
