/*
 * Fills a card's collapsed image and its CardText labels from a NumberedCard.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInfo : MonoBehaviour
{
	public Image spCardImage;
	public CardText cardText;

	public void Init(NumberedCard card)
    {
        spCardImage.sprite = card.GetCollapsedCardSprite();
		cardText.UpdateGUI (card);
    }
}
