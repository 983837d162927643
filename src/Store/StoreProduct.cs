/*
 * Base asset for store products, holding the shared id, name key, image and reward. Subclasses
 * supply the price text and the purchase flow; the currency icon and price object default to null.
 */
using System;
using UnityEngine;
using NeonSoccer;

public abstract class StoreProduct : ScriptableObject
{
    public string productID;
    public string productNameKey;
    public Sprite productImage;
    public Reward reward;

    public string GetLocalizedName()
    {
        return Singleton<LocalizationManager>.instance.GetLocalizedText(productNameKey);
    }

    public abstract string GetPrice();

    public virtual Sprite GetCurrencyIcon()
    {
        return null;
    }

    public virtual Price GetPriceObject()
    {
        return null;
    }

    public abstract void Buy(Action onOk, Action onFailed);
}
