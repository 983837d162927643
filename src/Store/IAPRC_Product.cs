/*
 * A real-money product whose price text is the billing manager's localized price for productID, or
 * defaultPrice when that is null or empty. Buying goes through the billing manager's IAP store.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Store/IAPRC Product")]
public class IAPRC_Product : StoreProduct
{
    public string defaultPrice;
    public CoinsRewardAnimationConfig coinsRewardAnimationConfig;

    public string GetLocalizedPrice()
    {
        string localizedPrice = Singleton<BillingManager>.instance.GetLocalizedPrice(productID);
        return string.IsNullOrEmpty(localizedPrice) ? defaultPrice : localizedPrice;
    }

    public override string GetPrice()
    {
        return GetLocalizedPrice();
    }

    public override void Buy(Action onOk, Action onFailed)
    {
        Singleton<BillingManager>.instance.iapStore.Purchase(this, onOk, onFailed);
    }
}
