using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// In app purchases UI element.
/// </summary>
public class IAPVC_ElementUI : MonoBehaviour, IPointerClickHandler {
    /// <summary>
    /// The IAPVC product.
    /// </summary>
    public IAPVC_Product storeProduct;
    /// <summary>
    /// The screen store.
    /// </summary>
    Screen_Store screenStore;
    /// <summary>
    /// The open boosters zone.
    /// </summary>
    OpenBoostersZone openBoostersZone;

    [Header("GUI References")]
    /// <summary>
    /// The item image.
    /// </summary>
    public Image spProductImage;
    /// <summary>
    /// The price element UI.
    /// </summary>
    public PriceElementUI priceElement;
    /// <summary>
    /// The UI for the booster amount.
    /// </summary>
    public Text lbBoostersAmount;
    
    /// <summary>
    /// Init the specified screenStore and openBoostersZone.
    /// </summary>
    /// <param name="screenStore">Screen store.</param>
    /// <param name="openBoostersZone">Open boosters zone.</param>
    public void Init(Screen_Store screenStore, OpenBoostersZone openBoostersZone) {
        this.openBoostersZone = openBoostersZone;
        this.screenStore = screenStore;
        // Unlike the real-money element, this one fills its labels right away, since its price
        // does not wait for the store.
        UpdateGUI();
    }
    
    #region UI Methods
    /// <summary>
    /// Updates the UI.
    /// </summary>
    public void UpdateGUI() {
        spProductImage.sprite = storeProduct.productImage;
        priceElement.UpdateGUI(storeProduct.GetPrice(), storeProduct.GetCurrencyIcon());
        // Optional label; the shown amount is the number of packs in the reward.
        if (lbBoostersAmount != null) {
            lbBoostersAmount.text = storeProduct.reward.packs.Length.ToString();
        }
    }

    /// <summary>
    /// Raises the buy action event.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        screenStore.PurchaseSelected(storeProduct);
        // Init must have run first; the confirm popup opens before the boosters zone.
        openBoostersZone.Open(storeProduct);
    }
    #endregion
}
