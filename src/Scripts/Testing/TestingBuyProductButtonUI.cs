/*
 * Test button that shows a purchase product's localized price, refreshed each time the button is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestingBuyProductButtonUI : MonoBehaviour {
    public Text lbPrice;
    public IAPRC_Product product;

    void OnEnable() {
        UpdateGUI();
    }

    /// <summary>
    /// Updates the GU.
    /// </summary>
    public void UpdateGUI() {
        lbPrice.text = product.GetLocalizedPrice();
    }
}
