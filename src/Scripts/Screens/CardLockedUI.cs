using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one card of a tournament's unlock requirements, with a tick when the player owns it.
/// </summary>
public class CardLockedUI : MonoBehaviour {
    #region GUI References 
    /// <summary>
    /// The checker image.
    /// </summary>
    [Header("GUI References")]
    public Image spUnlockedTick;
    /// <summary>
    /// The image of the card itself.
    /// </summary>
    public Image spCardImage;
    /// <summary>
    /// The text of the card.
    /// </summary>
    public CardText cardText;
    #endregion
    #region UI Methods

    /// <summary>
    /// Updates the I.
    /// </summary>
    public void UpdateGUI(NumberedCard card, bool owned) {
        // The tick is hidden, not removed, so the same element can be reused for locked and owned
        // cards.
        spUnlockedTick.gameObject.SetActive(owned);
        spCardImage.sprite = card.GetCollapsedCardSprite();

        cardText.UpdateGUI(card);
    }
    #endregion
}
