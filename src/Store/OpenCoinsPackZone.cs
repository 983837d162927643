/*
 * Plays the store's coin-pack purchase and hands off to a coin burst animation. A small state
 * machine orders the steps: Open sets PRE_PURCHASE, and Purchase fires the animation and sets
 * PURCHASED one frame later. Update waits for the purchase state to finish, starts the burst and
 * moves to WAITING_FOR_COUNTER. The burst's callback or CloseWithoutPurchase then sets
 * PURCHASE_FINISHED and returns to the store.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OpenCoinsPackZone : MonoBehaviour
{
    private enum PurchaseState
    {
        PRE_PURCHASE,
        PURCHASED,
        WAITING_FOR_COUNTER,
        PURCHASE_FINISHED
    }

    public PlayerEconomyModule playerEconomyModule;

    public AnimOpenPurchaseZone[] animationsPurchases;
    private AnimOpenPurchaseZone selectedAnimCoinsPack;

    public CoinsRewardAnimation coinsRewardAnimation;
    public Screen_Store screenStore;

    private StoreProduct product;

    private PurchaseState purchaseState;

    public Text lbAmount;

    public Animator amountAnimator;

    public void Open(StoreProduct product)
    {
        this.product = product;
        lbAmount.text = Converter.GetThousandsFormatted(product.reward.hc);
        this.selectedAnimCoinsPack = GetAnimOpenPurchaseZone(product);
        if (selectedAnimCoinsPack != null)
        {
            this.selectedAnimCoinsPack.Init(amountAnimator);
            this.selectedAnimCoinsPack.Open();
        }

        this.purchaseState = PurchaseState.PRE_PURCHASE;
    }

    private AnimOpenPurchaseZone GetAnimOpenPurchaseZone(StoreProduct product)
    {
        AnimOpenPurchaseZone animOpenPurchaseZone = null;
        for (int i = 0; i < animationsPurchases.Length; i++)
        {
            if (this.animationsPurchases[i].IsProductInAnimation(product))
            {
                animOpenPurchaseZone = this.animationsPurchases[i];
            }
        }
        return animOpenPurchaseZone;
    }

    public void Purchase()
    {
        // A null callback makes the animator's counter hook do nothing; the counter is started
        // from Update instead.
        this.selectedAnimCoinsPack.Purchase(null);
        StartCoroutine(FinishPurchaseIE());
    }

    public void CloseWithoutPurchase()
    {
        this.selectedAnimCoinsPack.CloseWithoutPurchase();
        this.purchaseState = OpenCoinsPackZone.PurchaseState.PURCHASE_FINISHED;
        this.screenStore.BackToStore();
    }

    private void OnStartAnimationCounter()
    {
        this.screenStore.BackToStore();
        this.purchaseState = OpenCoinsPackZone.PurchaseState.PURCHASE_FINISHED;
    }
    private void Update()
    {
        if (this.purchaseState == OpenCoinsPackZone.PurchaseState.PURCHASED &&
            this.selectedAnimCoinsPack.IsStateFinished() )
        {
            // product must be an IAPRC_Product here to supply its burst configuration.
            IAPRC_Product coinsPack = (IAPRC_Product)product;
           
            this.selectedAnimCoinsPack.Disable();

            // The burst counts from the balance before the reward to the current one; for example,
            // hc 1500 with a 500 reward counts from 1000 to 1500, so playerEconomyModule.hc must
            // already include the reward.
            this.coinsRewardAnimation.RandomBurst(coinsPack.coinsRewardAnimationConfig, playerEconomyModule.hc - product.reward.hc, playerEconomyModule.hc, OnStartAnimationCounter);

            // Leaving PURCHASED ensures the burst starts only once.
            this.purchaseState = OpenCoinsPackZone.PurchaseState.WAITING_FOR_COUNTER;
        }
    }

    private IEnumerator FinishPurchaseIE()
    {
        // Waiting one frame gives the animator an update to act on the purchase trigger before
        // Update begins polling IsStateFinished.
        yield return null;
        this.purchaseState = PurchaseState.PURCHASED;
    }
}
