/*
 * Shows a card's collapsed sprite and, for a new card, an exclamation that CheckExclamation
 * switches on and prepares and that Update fades every frame.
 */
using UnityEngine;

public class AlbumCardSprite : MonoBehaviour
{
    public SpriteRenderer spCollapsedCardRenderer;

    public FadeSprite exclamationNewCard;
    private bool isNewCard;

    public void Init(NumberedCard card, bool isNewCard)
    {
        spCollapsedCardRenderer.sprite = card.GetCollapsedCardSprite();
        this.isNewCard = isNewCard;
    }

    public void CheckExclamation()
    {
        exclamationNewCard.gameObject.SetActive(isNewCard);
        exclamationNewCard.PrepareToFade(0.5f, 1f, 0.5f, isNewCard);
    }

    void Update()
    {
        if (isNewCard)
            exclamationNewCard.UpdateFade(Time.deltaTime);
    }
}
