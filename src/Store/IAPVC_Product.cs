/*
 * A product bought with in-game currency through the in-game store. A missing price, or an hcPrice
 * of zero or less, counts as free: the price shows 0, and no icon or price object is returned, so
 * no payment is taken.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Store/IAPVC Product")]
public class IAPVC_Product : StoreProduct
{
    public Price price;
    public Sprite currencyIcon;

    public override string GetPrice()
    {
        return Converter.GetThousandsFormatted(IsFree() ? 0 : price.hcPrice);
    }

    public override Sprite GetCurrencyIcon()
    {
        return IsFree() ? null : currencyIcon;
    }

    public override Price GetPriceObject()
    {
        return IsFree() ? null : price;
    }

    public override void Buy(Action onOk, Action onFailed)
    {
        Singleton<BillingManager>.instance.ingameStore.Purchase(this, onOk, onFailed);
    }

    private bool IsFree()
    {
        return price == null || price.hcPrice <= 0;
    }
}
