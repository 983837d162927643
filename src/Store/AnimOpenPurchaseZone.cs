/*
 * Serializable description of one store purchase animation: the products it covers, how many
 * boosters it shows, and the trigger names it sends. It drives two animators, the booster's
 * PurchaseAnimator and a shared amount animator passed in through Init, which must be called
 * before Open, Purchase or CloseWithoutPurchase. Purchases hand PurchaseAnimator a callback for
 * starting the counter.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimOpenPurchaseZone
{
    public StoreProduct[] products;
    public int numBoosters;

    public string openTrigger;
    public string purchaseTrigger;
    public string instantPurchaseTrigger;
    public string closeWithoutPurchaseTrigger;

    public PurchaseAnimator boosterAnimator;
    private Animator amountAnimator;

    public Camera camera;


    public void Init(Animator amountAnimator)
    {
        this.amountAnimator = amountAnimator;

        // Both animators are rebound to their default state so a reused zone replays its animation
        // from the beginning.
        this.amountAnimator.Rebind();
        this.boosterAnimator.animator.Rebind();

        this.camera.gameObject.SetActive(true);

        this.boosterAnimator.gameObject.SetActive(true);
    }

    public void Disable()
    {


        this.camera.gameObject.SetActive(false);
        this.boosterAnimator.gameObject.SetActive(false);

        this.boosterAnimator.Disable();
    }

    public void Open()
    {
        this.boosterAnimator.SetTrigger(this.openTrigger);
        this.amountAnimator.SetTrigger(this.openTrigger);
    }

    public void Purchase(System.Action actionOnStartCounterAnimation)
    {
        this.boosterAnimator.Init(actionOnStartCounterAnimation);
        this.boosterAnimator.SetTrigger(this.purchaseTrigger);
        this.amountAnimator.SetTrigger(this.purchaseTrigger);
    }

    public void InstantPurchase(System.Action actionOnStartCounter)
    {
       
        // Unlike Purchase, this triggers only the booster animator and leaves the amount animator
        // as it is.
        this.boosterAnimator.Init(actionOnStartCounter);
        this.boosterAnimator.SetTrigger(this.instantPurchaseTrigger);
    }

    public bool IsStateFinished()
    {
        // normalizedTime above 1 on layer 0 means the current state has played through at least
        // once.
        return this.boosterAnimator.animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f;
    }

    public void CloseWithoutPurchase()
    {
        this.amountAnimator.SetTrigger(closeWithoutPurchaseTrigger);

        this.boosterAnimator.SetTrigger(this.closeWithoutPurchaseTrigger);
    }

    public bool IsProductInAnimation(StoreProduct product)
    {
        bool contains = false;
        for (int i = 0; i < products.Length; i++)
        {
            // Products are matched by productID, not by reference.
            if (this.products[i].productID == product.productID)
            {
                contains = true;
                break;
            }
        }

        return contains;
    }
}
