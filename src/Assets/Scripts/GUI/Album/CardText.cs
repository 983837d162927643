/*
 * Writes a card's formatted number, localized title and localized rarity into three text labels,
 * and tints the rarity label with the rarity colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardText : MonoBehaviour
{
    public Text lbNumber;
    public Text lbTitle;
    public Text lbRarity;

    public void UpdateGUI(NumberedCard card)
    {
        lbNumber.text = card.formattedNumberCard;
        lbTitle.text = card.GetLocalizedTitle();
        lbRarity.text = card.GetLocalizedRarity();
        lbRarity.color = card.GetRarityColor();
    }
}
