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
    public Sprite collapsedCardSprite { get; set; }

    public int GetWeight()
    {
        int weight = rarity.weight;
        return weight;
    }

    public string GetLocalizedRarity()
    {
        string localizedRarity = rarity.GetLocalizedRarity();
        return localizedRarity;
    }

    public string GetLocalizedTitle()
    {
        string localizedTitle = LocalizationManager.instance.GetLocalizedText(title);
        return localizedTitle;
    }

    public Color GetRarityColor()
    {
        Color rarityColor = rarity.textColor;
        return rarityColor;
    }

    public Sprite GetCollapsedCardSprite()
    {
        return this.collapsedCardSprite;
    }
}
