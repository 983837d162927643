using UnityEngine;
using System.Collections.Generic;

public class Screen_Store : AbstractScreen {
    #region Inspector Parameters
    /// <summary>
    /// Player config module.
    /// </summary>
    public PlayerConfigModule playerConfig;
    /// <summary>
    /// In app purchases store.
    /// </summary>
    public IAPStore iapStore;
    /// <summary>
    /// The in game store.
    /// </summary>
    public InGameStore inGameStore;
    /// <summary>
    /// Animated arrows to know that user can scroll in the shop.
    /// </summary>
    public SimpleUIAnimation[] storeArrows;
    /// <summary>
    /// The scroll controller.
    /// </summary>
    public TouchControllerVelocity scrollController;
    /// <summary>
    /// The items for purchases in-game.
    /// </summary>
    public IAPVC_ElementUI[] iapvcElements;
    /// <summary>
    /// The In App Purchases items.
    /// </summary>
    public IAPRC_ElementUI[] iaprcElements;
    /// <summary>
    /// The pop up confirm purchase.
    /// </summary>
    public PopUp_ConfirmPurchase popupConfirmPurchase;
    /// <summary>
    /// Open boososters zone.
    /// </summary>
    public OpenBoostersZone openBoostersZone;
    /// <summary>
    /// Open coins pack zone.
    /// </summary>
    public OpenCoinsPackZone openCoinsPackZone;
    /// <summary>
    /// The store actions director.
    /// </summary>
    AnimatedActionDirector storeActionsDirector;

    /// <summary>
    /// Content positions used as scroll targets. Only the y of the end position is used as a scroll
    /// limit.
    /// </summary>
    [Header("Anchors")]
    /// <summary>
    /// The caps store position.
    /// </summary>
    public Vector3 capsStorePosition;
    /// <summary>
    /// The caps store position when ads are removed
    /// </summary>
    public Vector3 endCapsStorePosition;

    [Header("GUI References")]
    /// <summary>
    /// The background of the store.
    /// </summary>
    public GameObject spFade;
    /// <summary>
    /// The not enough money pop up.
    /// </summary>
    public PopUp_NotEnoughMoney popupNotEnoughMoney;
    /// <summary>
    /// The buy no ads zone.
    /// </summary>
    public GameObject buyNoAdsZone;

    [Header("Tutorial References")]
    /// <summary>
    /// The buy boosters fade.
    /// </summary>
    public GameObject buyBoostersFade;
    /// <summary>
    /// The store's back button.
    /// </summary>
    public Transform btStoreBackButton;
    /// <summary>
    /// The bt buy booster.
    /// </summary>
    public Transform btBuyBooster;
    /// <summary>
    /// The iapvc buy booster UI.
    /// </summary>
    public IAPVC_ElementUI iapvcBuyBoosterUI;
    #endregion

    #region Abstract Screen
    /// <summary>
    /// Abstract screen initialization.
    /// </summary>
    /// <param name="guiCam"></param>
    public override void Init(Camera guiCam) {
        // Base initialization runs first, before the stores and elements are set up.
        base.Init(guiCam);

        iapStore.Init();
        inGameStore.Init();

        // The camera is assigned before Init so the scroll controller starts with it.
        scrollController.worldCamera = guiCam;
        scrollController.Init(null, null);

        // Init In Game elements
        for (int i = 0; i < iapvcElements.Length; i ++) {
            // Elements get their screen and zone references here. A click before this would find
            // them unset.
            iapvcElements[i].Init(this, openBoostersZone);
        }

        // Init IAP elements
        for (int i = 0; i < iaprcElements.Length; i++) {
            iaprcElements[i].Init(this, openCoinsPackZone);
        }

        // Check if ads are disabled
        CheckAdsDisabled();
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable() {
        // Subscribed only while enabled, so purchase events are ignored while the store is
        // inactive.
        InGameStore.OnIAPVCPurchasedNotEnoughMoney += OnIAPVCPurchasedNotEnoughMoney;
        InGameStore.OnIAPVCPurchased += OnIAPVCPurchased;
        IAPStore.OnIAPRCPurchased += OnIAPRCPurchased;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable() {
        InGameStore.OnIAPVCPurchasedNotEnoughMoney -= OnIAPVCPurchasedNotEnoughMoney;
        InGameStore.OnIAPVCPurchased -= OnIAPVCPurchased;
        IAPStore.OnIAPRCPurchased -= OnIAPRCPurchased;
    }

    /// <summary>
    /// Sets the screen to default state.
    /// </summary>
    public void BackToStore() {
        // Disable fade
        spFade.gameObject.SetActive(false);

        openBoostersZone.BackToStore();
    }

    /// <summary>
    /// Opens the pop up confirm purchase.
    /// </summary>
    /// <param name="storeProduct">Store product.</param>
    public void PurchaseSelected(StoreProduct storeProduct) {
        spFade.gameObject.SetActive(true);
        // The popup is activated before Init, since Init shows it and plays its sound.
        popupConfirmPurchase.gameObject.SetActive(true);
        popupConfirmPurchase.Init(storeProduct, this);
    }

    /// <summary>
    /// Screen reset once is shown.
    /// </summary>
    public override void ResetScreen() {
        scrollController.ResetScroll();
    }

    /// <summary>
    /// Screen update once is shown.
    /// </summary>
    public override void ShowScreen() {

    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Go to the caps store.
    /// </summary>
    public void GoToCapsStore() {
        GoToAnchor(capsStorePosition);
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Performs the store scroll.
    /// </summary>
    /// <param name="anchor"></param>
    private void GoToAnchor(Vector3 anchor) {
        List<AnimatedAction> storeActions = new List<AnimatedAction> ();
        storeActions.Add(new AnimatedActionPosition(scrollController.content, scrollController.GetContentPosition(), anchor, 0.35f, 0f));

        // Replacing the director drops any scroll still running. The new one starts from the
        // content's current position.
        storeActionsDirector = new AnimatedActionDirector(storeActions, null);
        storeActionsDirector.Init();
    }

    void Update() {
        if (storeActionsDirector != null) {
            // The director stays assigned after finishing and keeps receiving updates each frame.
            storeActionsDirector.UpdateState(Time.deltaTime);
        }

        for (int i = 0; i < storeArrows.Length; i ++) {
            storeArrows[i].UpdateAnimation(Time.deltaTime);
        }
    }

    /// <summary>
    /// Opens the pop up not enough money.
    /// </summary>
    private void OnIAPVCPurchasedNotEnoughMoney(IAPVC_Product iapvcProduct) {
        popupNotEnoughMoney.Show();
    }

    /// <summary>
    /// On iapvc purchased with eanough money.
    /// </summary>
    /// <param name="iapvcProduct">Iapvc product.</param>
    private void OnIAPVCPurchased(IAPVC_Product iapvcProduct) {
        CheckAdsDisabled();
    }

    /// <summary>
    /// On the iaprc purchased.
    /// </summary>
    /// <param name="iaprcProduct">Iaprc product.</param>
    private void OnIAPRCPurchased(IAPRC_Product iaprcProduct) {
        // Any completed real-money purchase turns ads off.
        playerConfig.DisableAds();
        CheckAdsDisabled();
    }

    /// <summary>
    /// Checks if ads are disabled.
    /// </summary>
    public void CheckAdsDisabled() {
        // Check if ads are disabled
        if (!playerConfig.adsEnabled) {
            AdsDisabled();
            // The scroll limit is lowered so the hidden no-ads zone cannot be scrolled to.
            scrollController.verticalLimits.y = endCapsStorePosition.y;
        }
    }

    /// <summary>
    /// Ads disabled.
    /// </summary>
    public void AdsDisabled() {
        buyNoAdsZone.SetActive(false);
        // Scrolls back only when the content is past the new limit.
        if (scrollController.content.localPosition.y > endCapsStorePosition.y) {
            GoToAnchor (endCapsStorePosition);
        }
    }
    #endregion
}
