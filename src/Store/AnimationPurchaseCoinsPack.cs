/*
 * Plain class pairing one store product with a single PurchaseAnimator, its camera and two trigger
 * names. Init and Disable show or hide the camera and animator objects, and Purchase stores the
 * counter callback before firing the purchase trigger.
 */
using UnityEngine;

public class AnimationPurchaseCoinsPack 
{
    public StoreProduct product;
    public string openState;
    public string purchaseState;
    public PurchaseAnimator purchaseAnimator;
    public Camera camera;

    public void Init()
    {
        this.camera.gameObject.SetActive(true);
        this.purchaseAnimator.gameObject.SetActive(true);
    }

    public void Disable()
    {
        this.camera.gameObject.SetActive(false);
        this.purchaseAnimator.gameObject.SetActive(false);
    }

    public void Open()
    {
        this.purchaseAnimator.SetTrigger(openState);
    }

    public void Purchase(System.Action actionOnStartCounterAnimation)
    {
        this.purchaseAnimator.Init(actionOnStartCounterAnimation);
        this.purchaseAnimator.SetTrigger(purchaseState);
    }
   
}
