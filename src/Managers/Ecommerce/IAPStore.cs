/*
 * Sells real-money coin packs through Unity IAP. Init registers every product as consumable and
 * starts initialization with this object as the listener. The controller and the pending callbacks
 * are static, so they are shared by every IAPStore instance. On a processed purchase, the reward
 * is applied, logged, announced and saved, and then the pending success callback runs. A failure
 * runs the pending failure callback, and both callbacks are cleared whichever one ends the
 * purchase.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class IAPStore : IStoreListener
{
    public delegate void OnIAPRCPurchasedCallback(IAPRC_Product product);
    public static event Action OnIAPStoreInitialized;
    public static event OnIAPRCPurchasedCallback OnIAPRCPurchased;

    public IAPRC_Product[] products = new IAPRC_Product[0];

    /// <summary>
    /// This stays null until Unity IAP calls OnInitialized, and Purchase and GetLocalizedPrice both
    /// check it.
    /// </summary>
    private static IStoreController storeController;
    private static Action onPurchaseOk;
    private static Action onPurchaseFailed;

    public void Init()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < products.Length; i++)
            builder.AddProduct(products[i].productID, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    public string GetLocalizedPrice(string productStoreID)
    {
        // Before initialization, or for an unknown ID, the result is an empty string.
        Product product = storeController != null ? storeController.products.WithID(productStoreID) : null;
        return product != null ? product.metadata.localizedPriceString : string.Empty;
    }

    public void Purchase(IAPRC_Product product, Action onOk, Action onFailed)
    {
        // Only one purchase's callbacks are kept at a time, so a new Purchase replaces the
        // callbacks of an earlier one.
        onPurchaseOk = onOk;
        onPurchaseFailed = onFailed;

        if (storeController != null)
            storeController.InitiatePurchase(product.productID);
        else
            onFailed();
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        if (OnIAPStoreInitialized != null)
            OnIAPStoreInitialized();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAPStore: initialization failed, " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The product is matched by the store's product ID against the products array.
        IAPRC_Product product = Array.Find(products, p => p.productID == args.purchasedProduct.definition.id);
        DataManager dataManager = Singleton<DataManager>.instance;

        // The saved game is updated and written only after the reward is applied and listeners are
        // told, so the save includes the reward.
        dataManager.ApplyReward(product.reward, false);
        Singleton<AnalyticsManager>.instance.LogCoinsPackPurchased(product.productID);

        if (OnIAPRCPurchased != null)
            OnIAPRCPurchased(product);

        dataManager.UpdateSavedGame();
        dataManager.SaveData();
        FinishPurchase(onPurchaseOk);
        // Complete tells Unity IAP that the consumable has been delivered.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("IAPStore: purchase failed, " + failureReason);
        FinishPurchase(onPurchaseFailed);
    }

    private void FinishPurchase(Action callback)
    {
        // Both callbacks are cleared before the chosen one runs, so a callback that starts a new
        // purchase keeps its new callbacks.
        onPurchaseOk = null;
        onPurchaseFailed = null;
        if (callback != null)
            callback();
    }
}
