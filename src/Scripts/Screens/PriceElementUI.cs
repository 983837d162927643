using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a price as a plain label, a real-money label, or a gift label, depending on the icon and
/// currency type.
/// </summary>
public class PriceElementUI : MonoBehaviour {
    /// <summary>
    /// Currency icon
    /// </summary>
    public Image spCurrencyIcon;

    /// <summary>
    /// Price.
    /// </summary>
    public Text lbPrice;

    /// <summary>
    /// The gift.
    /// </summary>
    public Text lbGift;

    /// <summary>
    /// The real price.
    /// </summary>
    public Text lbRealPrice;

    /// <summary>
    /// Updates the UI.
    /// </summary>
    /// <param name="price">Price.</param>
    /// <param name="currencyIcon">Currency icon.</param>
    public void UpdateGUI(string price, Sprite currencyIcon) {
        UpdateGUI(price, currencyIcon, false);
    }

    /// <summary>
    /// Updates the UI.
    /// </summary>
    /// <param name="price">Price.</param>
    /// <param name="currencyIcon">Currency icon.</param>
    public void UpdateGUI(string price, Sprite currencyIcon, bool realCurrency) {
        // A product counts as a gift only when it has no currency icon, is not real money, and the
        // gift label exists.
        bool gift = currencyIcon == null && lbGift != null && !realCurrency;

        lbPrice.text = price;
        // A null icon hides the image instead of showing an empty sprite.
        spCurrencyIcon.gameObject.SetActive(currencyIcon != null);
        spCurrencyIcon.sprite = currencyIcon;

        if (lbRealPrice != null) {
            lbRealPrice.gameObject.SetActive(realCurrency);
            lbRealPrice.text = price;
        }
        if (lbGift != null) {
            lbGift.gameObject.SetActive(gift);
        }

        // Exactly one of the price, real-price and gift labels is meant to be visible. The plain
        // price is hidden whenever the other two apply.
        lbPrice.gameObject.SetActive(!gift && !realCurrency);
    }
}
