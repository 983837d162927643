/*
 * Plays the store's booster purchase animation and reports pack counts when its counter starts.
 * Open picks the AnimOpenPurchaseZone that lists the product and shows the pack count, and
 * Purchase, CloseWithoutPurchase and PlayAnimation then run it. Each of those three subscribes
 * AnimationFinished to SB_OpenBoosterZone's static event; AnimationFinished restores back
 * navigation, returns to the store and unsubscribes itself. This class's own static event passes
 * the pack counts before and after the purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OpenBoostersZone : MonoBehaviour
{
    public AnimOpenPurchaseZone[] animationsOpenBoosters;
    public CardsProgressionModule cardsProgressionModule;

    public Screen_Store screenStore;
    private AnimOpenPurchaseZone selectedAnimBooster;

    private StoreProduct product;
    private int numPacksPurchased;

    public delegate void OnPurchaseBoosterAnimationFinishedCallback(int previousNumPacks, int currentNumPacks);
    public static event OnPurchaseBoosterAnimationFinishedCallback OnPurchaseBoosterAnimationFinished;

    public Text lbAmount;

    public Animator amountAnimator;

    public void PlayAnimation(int numBoostersAnimation, int realNumBoosters)
    {
        // The animation is chosen by booster count rather than by product, while realNumBoosters
        // drives the counter values.
        this.selectedAnimBooster = GetAnimOpenBoosterByNumberBoosters(numBoostersAnimation);
        this.selectedAnimBooster.Init(amountAnimator);
        this.selectedAnimBooster.InstantPurchase(Action_StartCounterAnimation);
        this.numPacksPurchased = realNumBoosters;

        SB_OpenBoosterZone.OnPurchaseBoosterAnimationFinished += AnimationFinished;
    }

    public void Open(StoreProduct product)
    {
        this.product = product;
        lbAmount.gameObject.SetActive(product.reward.packs.Length > 0);
        lbAmount.text = product.reward.packs.Length.ToString();
        // This is null when no animation lists the product; Purchase, CloseWithoutPurchase and
        // BackToStore then do nothing.
        this.selectedAnimBooster = GetAnimOpenBoosterByProduct(product);
        if (selectedAnimBooster != null)
        {
            this.selectedAnimBooster.Init(amountAnimator);
            this.selectedAnimBooster.Open();
        }  
    }

    public void CloseWithoutPurchase()
    {
        if (this.selectedAnimBooster != null)
        {
            Backbutton.instance.Disable();
            SB_OpenBoosterZone.OnPurchaseBoosterAnimationFinished += AnimationFinished;
            this.selectedAnimBooster.CloseWithoutPurchase();
        }  
    }

    public void BackToStore()
    {
        if (this.selectedAnimBooster != null)
        {
            this.selectedAnimBooster.Disable();
        }
    }

    public void Purchase()
    {
        if (selectedAnimBooster != null)
        {
            Backbutton.instance.Disable();
            SB_OpenBoosterZone.OnPurchaseBoosterAnimationFinished += AnimationFinished;
            this.selectedAnimBooster.Purchase(Action_StartCounterAnimation);
            // numPacksPurchased is set right after the trigger is sent;
            // Action_StartCounterAnimation reads it when PurchaseAnimator invokes the callback.
            this.numPacksPurchased = this.product.reward.packs.Length;
        }
    }

    private void Action_StartCounterAnimation()
    {
        if (this.numPacksPurchased > 0 && OnPurchaseBoosterAnimationFinished != null)
        {
            // The previous count is derived by subtraction, so it equals the pre-purchase count
            // only if ownedPacks already includes the purchase. Example: 5 owned after buying 3
            // sends (2, 5). Nothing is sent when no packs were bought.
            OnPurchaseBoosterAnimationFinished.Invoke(this.cardsProgressionModule.ownedPacks.Count - numPacksPurchased, cardsProgressionModule.ownedPacks.Count);
        }
    }

    private void AnimationFinished()
    {
        Backbutton.instance.Enable();
        this.selectedAnimBooster.Disable();
        this.screenStore.BackToStore();
        // Unsubscribing here leaves no lingering handler; each run subscribes again before
        // starting.
        SB_OpenBoosterZone.OnPurchaseBoosterAnimationFinished -= AnimationFinished;
    }

    private AnimOpenPurchaseZone GetAnimOpenBoosterByProduct(StoreProduct product)
    {
        AnimOpenPurchaseZone animOpenBooster = null;
        for (int i = 0; i < animationsOpenBoosters.Length; i++)
        {
            // There is no break, so when several animations list the product the last one wins.
            if (this.animationsOpenBoosters[i].IsProductInAnimation(product))
            {
                animOpenBooster = this.animationsOpenBoosters[i];
            }
        }
        return animOpenBooster;
    }

    private AnimOpenPurchaseZone GetAnimOpenBoosterByNumberBoosters(int numberBoosters)
    {
        AnimOpenPurchaseZone animOpenBooster = null;
        for (int i = 0; i < animationsOpenBoosters.Length; i++)
        {
            // There is no break, so the last animation with this booster count wins.
            if (animationsOpenBoosters[i].numBoosters == numberBoosters)
            {
                animOpenBooster = animationsOpenBoosters[i];
            }
        }
        return animOpenBooster;
    }
}
