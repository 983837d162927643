/*
 * Builds the store screen in code and wires it to the menu's player config, economy and card
 * progression. The scrolled content holds the coin-priced booster and no-ads elements, made by the
 * local CoinProduct, and the real-money coin packs, which are built from the IAPStore's own
 * products array. Two purchase zones each get one animator per animation entry. All animators in a
 * zone share one controller from PurchaseTable, and each zone's amount label is driven by an
 * AmountTable controller. The confirm popup is given both zones and the economy, and the
 * not-enough-money popup is given the store.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The store: boosters and no-ads bought with coins (IAPVC), coin packs with real money (IAPRC), the confirm and
// not-enough-money popups, and the purchase animations of the booster and coin zones.
public static partial class Scenes
{
    static Screen_Store BuildStoreScreen()
    {
        MenuController menu = MenuParts.menu;
        Screen_Store store = MenuParts.Screen<Screen_Store>("Store", "str_store_title");
        store.playerConfig = menu.playerConfig;
        // Both the start and end cap positions are set to the same point, (0, 5, 0).
        store.capsStorePosition = store.endCapsStorePosition = new Vector3(0f, 5f, 0f);
        store.spFade = Build.Obj("spFade", store.transform, false);
        store.btStoreBackButton = store.transform.Find("btBackStore");

        // The scrolled content: boosters, then coins, then the no-ads zone. Each product's element is "btBuy" + its asset name.
        TouchControllerVelocity scroll = store.scrollController = Build.Add<TouchControllerVelocity>("storeScroll", store.transform);
        Transform content = scroll.content = Build.Obj("storeContent", scroll.transform).transform;
        scroll.moveY = scroll.hasVerticalLimits = true;
        scroll.verticalLimits = new Vector2(0f, 8f);
        scroll.scrollSpeed = 1f;
        scroll.decelerateSpeed = 2f;
        // Loads the coin-priced product from "Store/" + name, so the element's name, its price
        // element and its asset all share one name, for example "btBuyBoostersX3" and
        // "priceBoostersX3". The boosters amount label is added only when the product's reward has
        // at least one pack.
        IAPVC_ElementUI CoinProduct(string name, Transform parent)
        {
            IAPVC_ElementUI element = Build.Add<IAPVC_ElementUI>("btBuy" + name, parent);
            element.gameObject.AddComponent<Image>();
            element.storeProduct = Build.Asset<IAPVC_Product>("Store/" + name);
            element.spProductImage = Build.Add<Image>("spProductImage", element.transform);
            element.priceElement = Price(name, element.transform);
            if (element.storeProduct.reward.packs.Length > 0)
                element.lbBoostersAmount = Build.Label("lbBoostersAmount" + name, element.transform);
            return element;
        }
        Build.LocalizedLabel("lbStoreBoosters", content, "str_store_boosters");
        IAPVC_ElementUI[] boosterElements = { CoinProduct("BoostersX1", content), CoinProduct("BoostersX3", content) };
        // Only the first booster element (BoostersX1) is exposed as iapvcBuyBoosterUI and
        // btBuyBooster. Both booster elements still appear in iapvcElements.
        store.iapvcBuyBoosterUI = boosterElements[0];
        store.btBuyBooster = store.iapvcBuyBoosterUI.transform;

        Build.LocalizedLabel("lbStoreCoins", content, "str_store_coins");
        // The IAP store's products come from the "CoinsSmall" and "CoinsBig" assets. The elements
        // are built from that same array with ConvertAll, so iaprcElements[i] always shows
        // products[i].
        store.iapStore.products = Array.ConvertAll(new[] { "CoinsSmall", "CoinsBig" }, name => Build.Asset<IAPRC_Product>("Store/" + name));
        store.iaprcElements = Array.ConvertAll(store.iapStore.products, product =>
        {
            // The element name uses the asset's name, giving "btBuyCoinsSmall" and
            // "btBuyCoinsBig".
            IAPRC_ElementUI element = Build.Add<IAPRC_ElementUI>("btBuy" + product.name, content);
            element.gameObject.AddComponent<Image>();
            element.storeProduct = product;
            element.spProductImage = Build.Add<Image>("spProductImage", element.transform);
            element.lbRealPrice = Build.Label("lbRealPrice" + product.name, element.transform);
            element.lbNumCaps = Build.Label("lbNumCaps" + product.name, element.transform);
            return element;
        });
        store.buyNoAdsZone = Build.Obj("buyNoAdsZone", content);
        Build.LocalizedLabel("lbStoreNoAds", store.buyNoAdsZone.transform, "str_store_no_ads");
        // The order is BoostersX1, BoostersX3, NoAds. Unlike the booster elements, the NoAds
        // element is parented to buyNoAdsZone rather than directly to content.
        store.iapvcElements = new[] { boosterElements[0], boosterElements[1], CoinProduct("NoAds", store.buyNoAdsZone.transform) };
        store.buyBoostersFade = Build.Panel("buyBoostersFade", content, false);

        // The purchase animations: "OPEN" on selecting, "PURCHASE" (its end event StartCounterAnimation moves the top
        // bar's counter), "CLOSE" without purchase; the boosters' end state carries SB_OpenBoosterZone, which ends the purchase.
        // The amounts shown ("lbOpenBoostersAmount", "lbCoinsPackAmount") are on the purchase fade, shown while buying.
        OpenBoostersZone boosters = store.openBoostersZone = Build.Add<OpenBoostersZone>("openBoostersZone", store.transform);
        boosters.cardsProgressionModule = menu.cardsProgression;
        boosters.screenStore = store;
        // The amount animator sits under spFade, and the amount label sits under that animator.
        boosters.amountAnimator = Build.Animator(Build.Obj("boostersAmountAnimator", store.spFade.transform), AmountTable());
        boosters.lbAmount = Build.Label("lbOpenBoostersAmount", boosters.amountAnimator.transform);
        // This one controller is shared by all three booster-zone animators.
        AnimatorController boosterTable = PurchaseTable(true);
        // The entries carry booster counts of 1, 3 and 0. The first entry covers two products,
        // BoostersX1 and BoostersGift.
        boosters.animationsOpenBoosters = new[]
        {
            PurchaseZone("boosterAnimation1", boosters.transform, 1, boosterTable, "BoostersX1", "BoostersGift"),
            PurchaseZone("boosterAnimation3", boosters.transform, 3, boosterTable, "BoostersX3"),
            PurchaseZone("noAdsAnimation", boosters.transform, 0, boosterTable, "NoAds")
        };

        OpenCoinsPackZone coins = store.openCoinsPackZone = Build.Add<OpenCoinsPackZone>("openCoinsPackZone", store.transform);
        coins.playerEconomyModule = menu.playerEconomy;
        coins.coinsRewardAnimation = MenuParts.coins;
        coins.screenStore = store;
        coins.amountAnimator = Build.Animator(Build.Obj("coinsAmountAnimator", store.spFade.transform), AmountTable());
        coins.lbAmount = Build.Label("lbCoinsPackAmount", coins.amountAnimator.transform);
        // This controller is built without the boosters' End behaviour, and its Purchase state has
        // no following state.
        AnimatorController coinsTable = PurchaseTable(false);
        coins.animationsPurchases = new[]
        {
            PurchaseZone("coinsAnimationSmall", coins.transform, 0, coinsTable, "CoinsSmall"),
            PurchaseZone("coinsAnimationBig", coins.transform, 0, coinsTable, "CoinsBig")
        };

        PopUp_ConfirmPurchase confirm = store.popupConfirmPurchase = GameParts.Popup<PopUp_ConfirmPurchase>("popupConfirmPurchase", store.transform);
        confirm.enoughMoneyColor = Color.white;
        // The price is tinted red when the player lacks the money, and white when they have
        // enough.
        confirm.notEnoughMoneyColor = new Color(1f, 0.2f, 0.2f);
        confirm.playerEconomy = menu.playerEconomy;
        confirm.openBoostersZone = boosters;
        confirm.openCoinsPackZone = coins;
        confirm.lbProductName = Build.Label("lbProductName", confirm.transform);
        confirm.spProductImage = Build.Add<Image>("spProductImage", confirm.transform);
        confirm.priceElement = Price("Confirm", confirm.transform);
        Build.Button("btBuy", confirm.transform, confirm.BuyProduct, "str_store_buy");
        Build.Button("btCancel", confirm.transform, confirm.CloseButton, "str_popup_close");

        PopUp_NotEnoughMoney noMoney = store.popupNotEnoughMoney = GameParts.Popup<PopUp_NotEnoughMoney>("popupNotEnoughMoney", store.transform);
        noMoney.screenStore = store;
        Build.LocalizedLabel("lbNotEnoughMoney", noMoney.transform, "str_store_not_enough_money");
        Build.Button("btGetCoins", noMoney.transform, noMoney.GoToStore, "str_store_get_coins");
        MenuParts.Back("btCloseNoMoney", noMoney.transform);
        return store;
    }

    // A price: coins ("lbPrice" + NAME with its coin icon), gift ("lbGift" + NAME) or real money ("lbRealPrice" + NAME).
    static PriceElementUI Price(string name, Transform parent)
    {
        PriceElementUI price = Build.Add<PriceElementUI>("price" + name, parent);
        price.spCurrencyIcon = Build.Add<Image>("spCurrencyIcon", price.transform);
        price.lbPrice = Build.Label("lbPrice" + name, price.transform);
        price.lbGift = Build.LocalizedLabel("lbGift" + name, price.transform, "str_store_free");
        price.lbRealPrice = Build.Label("lbRealPrice" + name, price.transform);
        return price;
    }

    static AnimOpenPurchaseZone PurchaseZone(string name, Transform parent, int numBoosters, AnimatorController table, params string[] products)
    {
        // Each zone entry gets its own PurchaseAnimator and Animator, but the controller passed in
        // as table is shared. The trigger strings below must match the Trigger names defined in
        // PurchaseTable.
        PurchaseAnimator animator = Build.Add<PurchaseAnimator>(name, parent, false);
        animator.animator = Build.Animator(animator.gameObject, table);
        return new AnimOpenPurchaseZone
        {
            products = Array.ConvertAll(products, p => Build.Asset<StoreProduct>("Store/" + p)),
            numBoosters = numBoosters,
            openTrigger = "OPEN",
            purchaseTrigger = "PURCHASE",
            instantPurchaseTrigger = "INSTANT_PURCHASE",
            closeWithoutPurchaseTrigger = "CLOSE",
            boosterAnimator = animator,
            camera = Build.Add<Camera>(name + "Cam", parent, false)
        };
    }

    // Boosters: the purchase goes on to "End" (SB_OpenBoosterZone); coins: OpenCoinsPackZone waits for "Purchase" to have run.
    static AnimatorController PurchaseTable(bool boosters)
    {
        // InstantPurchase and Close always go on to End for both kinds of table, while Purchase
        // does so only for boosters. Both Purchase and InstantPurchase carry the
        // StartCounterAnimation event. Open has no following state.
        AnimatorController table = new AnimatorController().State("Idle", 0f).State("Open", 0.3f)
            .State("Purchase", 0.8f, boosters ? "End" : null, "StartCounterAnimation").State("InstantPurchase", 0.8f, "End", "StartCounterAnimation")
            .State("Close", 0.3f, "End").State("End", 0f)
            .Trigger("OPEN", "Open").Trigger("PURCHASE", "Purchase").Trigger("INSTANT_PURCHASE", "InstantPurchase").Trigger("CLOSE", "Close");
        // SB_OpenBoosterZone is attached to End only on booster tables.
        return boosters ? table.Behaviour("End", ScriptableObject.CreateInstance<SB_OpenBoosterZone>()) : table;
    }

    /// <summary>
    /// Purchase and Close return to Idle, and Open has no following state. There is no
    /// INSTANT_PURCHASE trigger here, so an amount animator responds only to OPEN, PURCHASE and
    /// CLOSE.
    /// </summary>
    static AnimatorController AmountTable() => new AnimatorController().State("Idle", 0f).State("Open", 0.3f).State("Purchase", 0.8f, "Idle")
        .State("Close", 0.3f, "Idle").Trigger("OPEN", "Open").Trigger("PURCHASE", "Purchase").Trigger("CLOSE", "Close");
}
