/*
 * Buys in-game-currency products with the player's money. Init must run before Purchase: it caches
 * the DataManager singleton in a static field that every instance shares. When funds are short,
 * onFailed runs first and then the not-enough-money event. On success the reward is applied, the
 * purchase event raised and the game saved, and onOk runs last.
 */
using System;

[Serializable]
public class InGameStore
{
    public delegate void OnIAPVCPurchasedCallback(IAPVC_Product product);
    public static event OnIAPVCPurchasedCallback OnIAPVCPurchased;
    public static event OnIAPVCPurchasedCallback OnIAPVCPurchasedNotEnoughMoney;

    private static DataManager dataManager;

    public void Init()
    {
        dataManager = Singleton<DataManager>.instance;
    }

    public void Purchase(IAPVC_Product product, Action onOk, Action onFailed)
    {
        Price price = product.GetPriceObject();

        if (!dataManager.playerEconomy.IsEnoughMoney(price))
        {
            onFailed();
            if (OnIAPVCPurchasedNotEnoughMoney != null)
                OnIAPVCPurchasedNotEnoughMoney(product);
            return;
        }

        // Free products give a null price, so payment is skipped but the reward is still applied.
        if (price != null)
            dataManager.playerEconomy.PayPrice(price);
        dataManager.ApplyReward(product.reward, false);

        if (OnIAPVCPurchased != null)
            OnIAPVCPurchased(product);

        dataManager.UpdateSavedGame();
        dataManager.SaveData();
        onOk();
    }
}
