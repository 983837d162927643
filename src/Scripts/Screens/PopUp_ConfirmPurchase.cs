using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup confirm purchases.
/// </summary>
public class PopUp_ConfirmPurchase : GenericPopup {
    /// <summary>
    /// The enough money color.
    /// </summary>
    public Color enoughMoneyColor;
    /// <summary>
    /// The not enough money color.
    /// </summary>
    public Color notEnoughMoneyColor;

    /// <summary>
    /// The storeProduct to be purchased.
    /// </summary>
    private StoreProduct storeProduct;

    /// <summary>
    /// The screen store.
    /// </summary>
    private Screen_Store screenStore;

    /// <summary>
    /// Player economy module.
    /// </summary>
    public PlayerEconomyModule playerEconomy;

    #region GUI References
    /// <summary>
    /// The product name.
    /// </summary>
    [Header("GUI References")]
    public Text lbProductName;
    /// <summary>
    /// The sp product image.
    /// </summary>
    public Image spProductImage;
    /// <summary>
    /// The price element UI.
    /// </summary>
    public PriceElementUI priceElement;
    /// <summary>
    /// Open boosters zone.
    /// </summary>
    public OpenBoostersZone openBoostersZone;
    /// <summary>
    /// Open coins pack zone.
    /// </summary>
    public OpenCoinsPackZone openCoinsPackZone;
    #endregion

    #region UI Methods

    #region Unity Methods

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable() {
        // Each time the popup is enabled it pushes a back action, so a back press cancels the
        // purchase.
        Singleton<Backbutton>.instance.AddAction(CloseWithoutPurchase);
    }
    #endregion

    /// <summary>
    /// Opens the pop up with the corresponding reward.
    /// </summary>
    public void Init(StoreProduct storeProduct, Screen_Store screenStore) {
        this.storeProduct = storeProduct;
        this.screenStore = screenStore;
        // Shown before the GUI is filled; the product must be set first, since UpdateGUI reads it.
        Show();
        UpdateGUI();
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_OPEN_PURCHASE_POPUP);
    }

    /// <summary>
    /// Updates the popup's GUI.
    /// </summary>
    public void UpdateGUI() {
        lbProductName.text = storeProduct.GetLocalizedName();
        spProductImage.sprite = storeProduct.productImage;

        // Check if real price
        bool realPrice = storeProduct is IAPRC_Product;

        priceElement.UpdateGUI(storeProduct.GetPrice(), storeProduct.GetCurrencyIcon(), realPrice);

        // Real-money products are never shown in the not-enough color, because the player's
        // balance does not apply to them.
        if (!playerEconomy.IsEnoughMoney(storeProduct.GetPriceObject()) && !realPrice) {
            priceElement.lbPrice.color = notEnoughMoneyColor;
        } else {
            priceElement.lbPrice.color = enoughMoneyColor;
        }
    }

    /// <summary>
    /// Close again.
    /// </summary>
    public void BackToStore() {
        ClosePopUp();
        screenStore.BackToStore();
    }

    /// <summary>
    /// Closes the popup.
    /// </summary>
    public void ClosePopUp() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Manages the close button behaviour.
    /// </summary>
    public void CloseButton() {
        Singleton<Backbutton>.instance.ExecuteBackButton();
    }

    /// <summary>
    /// Closes the without purchase.
    /// </summary>
    public void CloseWithoutPurchase() {
        // Any product that is not a real-money coins pack goes through the boosters zone.
        if (storeProduct is IAPRC_Product) {
            openCoinsPackZone.CloseWithoutPurchase();
        } else {
            openBoostersZone.CloseWithoutPurchase();
        }

        // The popup is deactivated only after the hide animation finishes.
        Hide(() => ClosePopUp());
    }

    /// <summary>
    /// Buies the product.
    /// </summary>
    public void BuyProduct() {
        storeProduct.Buy(PurchaseOk, PurchaseFailed);
    }

    /// <summary>
    /// Closes directly instead of through the back button, so the pushed back action is removed by
    /// hand afterwards.
    /// </summary>
    public void PurchaseOk() {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_PURCHASE_SUCCESS);
        if (storeProduct is IAPRC_Product) {
            openCoinsPackZone.Purchase();
        } else {
            openBoostersZone.Purchase();
        }

        ClosePopUp();
        Singleton<Backbutton>.instance.RemoveTopAction();
    }

    public void PurchaseFailed() {
        // A failed purchase is handled like pressing back, which runs the registered cancel
        // action.
        Singleton<Backbutton>.instance.ExecuteBackButton();
    }
    #endregion
}
