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
        string localizedRarity = LocalizationManager.instance.GetLocalizedText(localizedKey);

        return localizedRarity;
    }

    public enum Rarity
    {
        COMMON,
        SPECIAL,
        GOLDEN,
    }
}
