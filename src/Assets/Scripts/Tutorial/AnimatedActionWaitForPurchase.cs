/// <summary>
/// Waits for a coin-priced purchase in InGameStore, and counts it only when the purchased product's
/// productID equals the given one.
/// </summary>
public class AnimatedActionWaitForPurchase : AnimatedActionWaitForEvent
{
    string productID;

    public AnimatedActionWaitForPurchase(string productID, float waitTime) :
        base(waitTime, null, null)
    {
        this.productID = productID;
    }

    protected override void Listen(bool listen)
    {
        if (listen)
            InGameStore.OnIAPVCPurchased += OnIAPVCPurchased;
        else
            InGameStore.OnIAPVCPurchased -= OnIAPVCPurchased;
    }

    private void OnIAPVCPurchased(IAPVC_Product product)
    {
        if (product.productID == productID)
            EventReceived();
    }
}
