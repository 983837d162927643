/*
 * Singleton that initializes the IAP store and the in-game store at `Start` and forwards localized
 * price lookups to the IAP store.
 */
using UnityEngine;

public class BillingManager : Singleton<BillingManager>, IManager
{
    public bool initialized { get; set; }
    public PlayerEconomyModule playerEconomy;
    public IAPStore iapStore;
    public InGameStore ingameStore;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        iapStore.Init();
        ingameStore.Init();
    }

    /// <summary>
    /// Returns whatever the IAP store reports for this product ID.
    /// </summary>
    public string GetLocalizedPrice(string productStoreID)
    {
        string localizedPrice = iapStore.GetLocalizedPrice(productStoreID);
        return localizedPrice;
    }


    public bool IsInitialized()
    {
        return initialized;
    }
}
