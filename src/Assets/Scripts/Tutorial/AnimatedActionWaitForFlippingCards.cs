/// <summary>
/// Waits for PopUp_OpenPack's flipping-cards-end event, and finishes on the update after it fires.
/// </summary>
public class AnimatedActionWaitForFlippingCards : AnimatedActionWaitForEvent
{
    public AnimatedActionWaitForFlippingCards(float waitTime) :
        base(waitTime, null, null)
    {
    }

    protected override void Listen(bool listen)
    {
        if (listen)
            PopUp_OpenPack.OnFlippingCardsEnd += EventReceived;
        else
            PopUp_OpenPack.OnFlippingCardsEnd -= EventReceived;
    }
}
