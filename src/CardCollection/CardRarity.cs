/*
 * Rarity asset giving a draw weight, a localization key for its name and a text color; the weight
 * drives CardsDatabase's weighted random selection.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Cards/Rarity")]
public class CardRarity : ScriptableObject
{
    public Rarity rarity;
    public int weight;
    public string localizedKey;
    public Color textColor;

    public string GetLocalizedRarity()
    {
        return LocalizationManager.instance.GetLocalizedText(localizedKey);
    }

    public enum Rarity
    {
        COMMON,
        SPECIAL,
        GOLDEN,
    }
}
