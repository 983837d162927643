using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// In app purchases UI element.
/// </summary>
public class IAPRC_ElementUI : MonoBehaviour, IPointerClickHandler {
    /// <summary>
    /// The IAPRC product.
    /// </summary>
    public IAPRC_Product storeProduct;
    /// <summary>
    /// The screen store.
    /// </summary>
    Screen_Store screenStore;
    /// <summary>
    /// The open coins pack zone.
    /// </summary>
    OpenCoinsPackZone openCoinsPackZone;

    [Header("GUI Reference")]
    /// <summary>
    /// The item image.
    /// </summary>
    public Image spProductImage;
    /// <summary>
    /// The real price.
    /// </summary>
    public Text lbRealPrice;
    /// <summary>
    /// The text of the caps pack.
    /// </summary>
    public Text lbNumCaps;
    
    /// <summary>
    /// Raises the enable event.
    /// </summary>
    public void OnEnable() {
        // Labels are not filled in Init. They refresh when the store reports it is initialized,
        // and only while this element is enabled.
        IAPStore.OnIAPStoreInitialized += OnIAPStoreInitialized;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    public void OnDisable() {
        // Unsubscribing on disable stops the static event from calling into disabled or destroyed
        // elements.
        IAPStore.OnIAPStoreInitialized -= OnIAPStoreInitialized;
    }
    
    /// <summary>
    /// Init the specified screenStore and openCoinsPackZone.
    /// </summary>
    /// <param name="screenStore">Screen store.</param>
    /// <param name="openCoinsPackZone">Open coins pack zone.</param>
    public void Init(Screen_Store screenStore, OpenCoinsPackZone openCoinsPackZone) {
        this.screenStore = screenStore;
        this.openCoinsPackZone = openCoinsPackZone;
    }
    
    #region UI Methods
    /// <summary>
    /// Updates the UI.
    /// </summary>
    public void UpdateGUI() {
        spProductImage.sprite = storeProduct.productImage;
        lbRealPrice.text = storeProduct.GetLocalizedPrice ();
        // Shows the hc amount of the reward, formatted in thousands.
        lbNumCaps.text = Converter.GetThousandsFormatted(storeProduct.reward.hc);
    }

    /// <summary>
    /// Raises the buy action event.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        // Init must have run first, since both references are set only there. The confirm popup
        // opens before the coins zone.
        screenStore.PurchaseSelected(storeProduct);
        openCoinsPackZone.Open(storeProduct);
    }
    #endregion

    #region In App Purchase series

    /// <summary>
    /// Raises the IAP store initialized event.
    /// </summary>
    public void OnIAPStoreInitialized() {
        UpdateGUI();
    }
    #endregion
}
